// Stand-in for UnityEngine.GUILayout: auto-laid-out immediate-mode labels and buttons (recorded through GUI).
namespace UnityEngine
{
    /// <summary>
    /// Auto-laid-out immediate-mode GUI. Shares the draw list and presses of <see cref="GUI"/>.
    /// </summary>
    public static class GUILayout
    {
        public static void Label(string text)
        {
            GUI.DrawLabel(text);
        }

        /// <summary>
        /// A button; true if it was pressed.
        /// </summary>
        public static bool Button(string text)
        {
            return GUI.DrawButton(text);
        }
    }
}
