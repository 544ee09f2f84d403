/*
 * Moves an Image's colour toward _hiddenColor or _normalColor over _lerpTime seconds in a
 * coroutine, starting from whatever colour the image has when SetStatus is called. A new SetStatus
 * stops the running lerp first, so a reversal half-way continues from the half-way colour instead
 * of jumping.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lerps an Image's colour between its normal and its hidden look.
/// </summary>
[RequireComponent(typeof(Image))]
public class LerpImageColor : MonoBehaviour
{
    [SerializeField]
    private Color _normalColor = new Color(1f, 1f, 1f, 1f);

    [SerializeField]
    private Color _hiddenColor = new Color(1f, 1f, 1f, 0f);

    [SerializeField]
    private float _lerpTime = .25f;

    private Image _image;
    private Coroutine _lerp;

    private void Awake()
    {
        _image = GetComponent<Image>();
    }

    public void SetStatus(bool isHidden)
    {
        if (_lerp != null)
        {
            StopCoroutine(_lerp);
        }
        _lerp = StartCoroutine(Lerp(isHidden ? _hiddenColor : _normalColor));
    }

    private IEnumerator Lerp(Color target)
    {
        Color start = _image.color;
        float startTime = Time.time;
        float t = 0;
        while (t < 1f)
        {
            yield return null;
            t = (Time.time - startTime) / _lerpTime;
            // All four channels share one clamped t: hiding from alpha 1 to 0, t 0.4 gives alpha
            // 0.6 while the default white rgb stays 1.
            _image.color = new Color(Mathf.Lerp(start.r, target.r, t), Mathf.Lerp(start.g, target.g, t), Mathf.Lerp(start.b, target.b, t), Mathf.Lerp(start.a, target.a, t));
        }
        _lerp = null;
    }
}
