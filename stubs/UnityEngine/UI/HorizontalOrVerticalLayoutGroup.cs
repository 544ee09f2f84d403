// Stand-in for UnityEngine.UI.HorizontalOrVerticalLayoutGroup: the base of row and column layouts.
namespace UnityEngine.UI
{
    /// <summary>
    /// Lays out children in a row or a column.
    /// </summary>
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
    }
}
