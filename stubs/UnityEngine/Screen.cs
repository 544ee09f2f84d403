// Stand-in for UnityEngine.Screen: the display, a fixed 1080x1920 portrait phone screen here.
namespace UnityEngine
{
    /// <summary>
    /// The display. The stand-in's screen is 1080 wide and 1920 high (portrait).
    /// </summary>
    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }

        /// <summary>
        /// Whether the screen may turn to landscape with the device's left side down.
        /// </summary>
        public static bool autorotateToLandscapeLeft { get; set; }

        /// <summary>
        /// Whether the screen may turn to landscape with the device's right side down.
        /// </summary>
        public static bool autorotateToLandscapeRight { get; set; }

        /// <summary>
        /// Whether the screen may turn to portrait.
        /// </summary>
        public static bool autorotateToPortrait { get; set; } = true;

        /// <summary>
        /// Whether the screen may turn to upside-down portrait.
        /// </summary>
        public static bool autorotateToPortraitUpsideDown { get; set; }
    }
}
