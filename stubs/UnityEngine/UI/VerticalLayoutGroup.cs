// Stand-in for UnityEngine.UI.VerticalLayoutGroup: lays out children in a column (no layout is computed here).
namespace UnityEngine.UI
{
    /// <summary>
    /// Lays out children in a column.
    /// </summary>
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
