using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stars of the win popup: they appear one after another.
/// </summary>
public class StarControl : MonoBehaviour
{
    private const float _STAR_DELAY = 0.3f;

    [SerializeField]
    private GameObject[] _stars;

    [SerializeField]
    private Text _countText;

    private void Awake()
    {
        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i].SetActive(false);
        }
    }

    /// <summary>
    /// Shows the first amount stars, one every 0.3 s, each with a higher note.
    /// </summary>
    public void ShowStars(int amount)
    {
        StartCoroutine(Show(amount));
    }

    private IEnumerator Show(int amount)
    {
        for (int i = 0; i < amount && i < _stars.Length; i++)
        {
            yield return new WaitForSeconds(_STAR_DELAY);
            _stars[i].SetActive(true);
            _countText.text = (i + 1).ToString();
            AudioController.Instance.PlaySound("Star", 1f + i * .1f);
        }
    }
}
