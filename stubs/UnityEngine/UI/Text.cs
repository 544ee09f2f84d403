// Stand-in for UnityEngine.UI.Text: a UI text label.
namespace UnityEngine.UI
{
    /// <summary>
    /// A text label.
    /// </summary>
    public class Text : MaskableGraphic
    {
        /// <summary>
        /// The text shown.
        /// </summary>
        public string text { get; set; } = string.Empty;
    }
}
