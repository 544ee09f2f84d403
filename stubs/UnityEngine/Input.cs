// Stand-in for UnityEngine.Input: the mouse (one finger), driven by the player through SetMouse.
namespace UnityEngine
{
    /// <summary>
    /// Pointer input. The player sets the pointer with <see cref="SetMouse"/>; the frame runner calls
    /// <see cref="NextFrame"/> at each frame start, which turns the requested state into this frame's state.
    /// A press or release must stay set for at least one frame to be seen.
    /// </summary>
    public static class Input
    {
        private static bool _requested;
        private static bool _held;
        private static bool _down;
        private static bool _up;

        /// <summary>
        /// The pointer's screen position in pixels (origin bottom left); z is 0.
        /// </summary>
        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// True only in the frame the button went down.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _down;
        }

        /// <summary>
        /// True only in the frame the button was released.
        /// </summary>
        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _up;
        }

        /// <summary>
        /// Moves the pointer at once and asks for the button to be pressed or not from the next frame on.
        /// </summary>
        public static void SetMouse(Vector3 screenPos, bool pressed)
        {
            mousePosition = screenPos;
            _requested = pressed;
        }

        /// <summary>
        /// Frame start: the requested button state becomes this frame's state, with its down/up edges.
        /// </summary>
        internal static void NextFrame()
        {
            bool was = _held;
            _held = _requested;
            _down = _held && !was;
            _up = !_held && was;
        }
    }
}
