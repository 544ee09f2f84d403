using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The queue display in front of a restaurant; on a visit it shows the restaurant's level.
/// </summary>
public class RestaurantLineDisplay : MonoBehaviour
{
    private static RestaurantLineDisplay _instance;

    [SerializeField]
    private Text _lineText;

    /// <summary>
    /// The display in the scene; one is made when the scene has none.
    /// </summary>
    public static RestaurantLineDisplay Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RestaurantLineDisplay>();
            }
            if (_instance == null)
            {
                _instance = new GameObject("RestaurantLineDisplay").AddComponent<RestaurantLineDisplay>();
            }
            return _instance;
        }
    }

    public void ChangeLineDisplayText(string text)
    {
        if (_lineText == null)
        {
            _lineText = gameObject.AddComponent<Text>();
        }
        _lineText.text = text;
    }
}
