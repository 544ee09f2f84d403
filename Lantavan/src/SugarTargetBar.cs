using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The universal target bar indicator.
/// </summary>
public class SugarTargetBar : MonoBehaviour
{
    # region Inspector

    /// <summary>
    /// The key indicators, they shows/hides based on whether you have targets to meet.
    /// </summary>
    [SerializeField]
    private GameObject[] _counters;

    /// <summary>
    /// A set of icon images to update, as filling floods the level.
    /// </summary>
    [SerializeField]
    private Image[] _icons;

    #endregion

    private static SugarTargetBar _instance;

    /// <summary>
    /// Only one bar is reachable through the static methods, and it is whichever ran Awake last.
    /// </summary>
    private void Awake() { _instance = this; }

    /// <summary>
    /// Indicators can change, toggle them when change happens.
    /// </summary>
    /// <param name="targets">What to show/hide</param>
    public static void ToggleRefresh(int[] targets)
    {
        if (_instance == null) { return; }

        // Both arrays are clamped to the shorter length, so extra targets are ignored and extra
        // counters keep their current state.
        var count = Mathf.Min(_instance._counters.Length, targets.Length);
        // A target of zero or less hides its counter.
        for (int i = 0; i < count; i++) { _instance._counters[i].SetActive(targets[i] > 0); }
    }

    /// <summary>
    /// For droplets to draw inside the image it needs to update its icons.
    /// </summary>
    public static void UpdateIcons(int[] mask)
    {
        if (_instance == null) { return; }

        var count = Mathf.Min(_instance._icons.Length, mask.Length);
        // Only the mask's length is used, never its values, and icon i always gets the droppable
        // sprite for index i.
        for (int i = 0; i < count; i++) { _instance._icons[i].sprite = MatchResources.Item.GetDroppableSprite(i); }
    }
}
