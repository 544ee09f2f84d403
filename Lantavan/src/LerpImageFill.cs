/*
 * Animates an Image's fillAmount toward a target over _lerpTime seconds in a coroutine, and
 * SetLerpTime changes that duration. SetTarget stops any running lerp and starts a new one from
 * the current fill, while SetTargetInstant stops it and sets the fill directly.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lerps an Image's fill amount to a target.
/// </summary>
[RequireComponent(typeof(Image))]
public class LerpImageFill : MonoBehaviour
{
    [SerializeField]
    private float _lerpTime = .5f;

    private Image _image;
    private Coroutine _lerp;

    private void Awake()
    {
        _image = GetComponent<Image>();
    }

    public void SetLerpTime(float seconds)
    {
        _lerpTime = seconds;
    }

    public void SetTargetInstant(float fill)
    {
        if (_lerp != null)
        {
            StopCoroutine(_lerp);
            _lerp = null;
        }
        _image.fillAmount = fill;
    }

    public void SetTarget(float fill)
    {
        if (_lerp != null)
        {
            StopCoroutine(_lerp);
        }

        // An inactive object cannot run the lerp, so it takes the target at once.
        if (!gameObject.activeInHierarchy)
        {
            _image.fillAmount = fill;
            return;
        }
        _lerp = StartCoroutine(Lerp(fill));
    }

    private IEnumerator Lerp(float target)
    {
        float start = _image.fillAmount;
        float startTime = Time.time;
        float t = 0;
        while (t < 1f)
        {
            yield return null;
            // _lerpTime is read on every frame, so SetLerpTime during a lerp changes its pace at
            // once: at 0.25 s of 0.5, t is 0.5, and switching to 1 s makes a frame at 0.3 s give t
            // 0.3, pulling the fill back.
            t = (Time.time - startTime) / _lerpTime;
            _image.fillAmount = Mathf.Lerp(start, target, t);
        }
        _lerp = null;
    }
}
