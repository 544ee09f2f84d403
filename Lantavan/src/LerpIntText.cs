using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows an integer in a Text, counting to each new value.
/// </summary>
[RequireComponent(typeof(Text))]
public class LerpIntText : MonoBehaviour
{
    [SerializeField]
    private float _lerpTime = .25f;

    private Text _text;
    private int _value;
    private Coroutine _lerp;

    private void Awake()
    {
        _text = GetComponent<Text>();
    }

    public void SetTo(int value)
    {
        if (_lerp != null)
        {
            StopCoroutine(_lerp);
        }

        // An inactive object cannot run the count, so it shows the value at once.
        if (!gameObject.activeInHierarchy)
        {
            _value = value;
            _text.text = value.ToString();
            return;
        }
        _lerp = StartCoroutine(Lerp(value));
    }

    private IEnumerator Lerp(int target)
    {
        int start = _value;
        float startTime = Time.time;
        float t = 0;
        while (t < 1f)
        {
            yield return null;
            t = (Time.time - startTime) / _lerpTime;
            _value = Mathf.RoundToInt(Mathf.Lerp(start, target, t));
            _text.text = _value.ToString();
        }
        _lerp = null;
    }
}
