/*
 * Fades a CanvasGroup's alpha over _lerpTime seconds in a coroutine, and _lerp holds the running
 * fade so that only one runs at a time. SetVisible stops any fade and starts a new one from the
 * current alpha, so a reversal mid-fade carries on from where it stood; SetVisibleInstant stops it
 * and jumps straight to 0 or 1.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades a CanvasGroup in or out.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class LerpCanvasGroup : MonoBehaviour
{
    [SerializeField]
    private float _lerpTime = .25f;

    private CanvasGroup _group;
    private Coroutine _lerp;

    private void Awake()
    {
        _group = GetComponent<CanvasGroup>();
    }

    public void SetVisibleInstant(bool visible)
    {
        if (_lerp != null)
        {
            StopCoroutine(_lerp);
            _lerp = null;
        }
        _group.alpha = visible ? 1f : 0f;
    }

    /// <summary>
    /// Fades to visible or invisible.
    /// </summary>
    public void SetVisible(bool visible)
    {
        if (_lerp != null)
        {
            StopCoroutine(_lerp);
        }
        _lerp = StartCoroutine(Lerp(visible ? 1f : 0f));
    }

    private IEnumerator Lerp(float target)
    {
        float start = _group.alpha;
        float startTime = Time.time;
        float t = 0;
        while (t < 1f)
        {
            yield return null;
            // t can pass 1 on the last frame, and Mathf.Lerp clamps it, so alpha lands exactly on
            // target: with 0.25 s, a frame at 0.3 s gives t 1.2 and the target alpha.
            t = (Time.time - startTime) / _lerpTime;
            _group.alpha = Mathf.Lerp(start, target, t);
        }
        _lerp = null;
    }
}
