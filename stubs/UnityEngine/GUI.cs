// Stand-in for UnityEngine.GUI: immediate-mode buttons, "clicked" by the player through Press.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Immediate-mode GUI drawn from OnGUI. Nothing is shown; each drawn label is recorded in <see cref="LastDrawn"/>,
    /// and a button returns true once in the frame after <see cref="Press"/> named its label.
    /// </summary>
    public static class GUI
    {
        private static readonly List<string> _drawn = new List<string>();
        private static readonly List<string> _buttons = new List<string>();
        private static readonly List<string> _pressed = new List<string>();
        private static readonly List<string> _armed = new List<string>();

        /// <summary>
        /// The labels and button texts drawn in the current or, between frames, the last frame's OnGUI pass.
        /// </summary>
        public static IReadOnlyList<string> LastDrawn
        {
            get { return _drawn; }
        }

        /// <summary>
        /// A button; true if it was pressed.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return DrawButton(text);
        }

        /// <summary>
        /// Taps the button with this label: the first button drawn with it in the next frame returns true. False
        /// (nothing pressed) when no button with that label was drawn in the last frame.
        /// </summary>
        public static bool Press(string label)
        {
            if (!_buttons.Contains(label))
            {
                return false;
            }
            _pressed.Add(label);
            return true;
        }

        /// <summary>
        /// Frame start: clears the draw list and arms the labels pressed since the last frame for this frame only.
        /// </summary>
        internal static void NextFrame()
        {
            _drawn.Clear();
            _buttons.Clear();
            _armed.Clear();
            _armed.AddRange(_pressed);
            _pressed.Clear();
        }

        /// <summary>
        /// Records a label.
        /// </summary>
        internal static void DrawLabel(string text)
        {
            _drawn.Add(text);
        }

        /// <summary>
        /// Records a button and answers whether it was pressed; a press is used up by the first button with its label.
        /// </summary>
        internal static bool DrawButton(string text)
        {
            _drawn.Add(text);
            _buttons.Add(text);
            return _armed.Remove(text);
        }
    }
}
