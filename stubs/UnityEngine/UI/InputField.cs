// Stand-in for UnityEngine.UI.InputField: a UI text entry box.
namespace UnityEngine.UI
{
    /// <summary>
    /// A text entry box.
    /// </summary>
    public class InputField : Selectable
    {
        /// <summary>
        /// The text entered.
        /// </summary>
        public string text { get; set; } = string.Empty;
    }
}
