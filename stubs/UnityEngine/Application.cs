// Stand-in for UnityEngine.Application: the running app's folders and identity; OpenURL only logs the address.
namespace UnityEngine
{
    /// <summary>
    /// The running application. The player and the tests set the two folders before starting the game.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The game's folder (the one holding <c>Resources</c>).
        /// </summary>
        public static string dataPath { get; set; }

        /// <summary>
        /// A writable folder for saved data (PlayerPrefs and the game's own files).
        /// </summary>
        public static string persistentDataPath { get; set; }

        /// <summary>
        /// True while the game runs.
        /// </summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>
        /// The app's bundle identifier (the Unity 5 name of the property).
        /// </summary>
        public static string bundleIdentifier
        {
            get { return "com.lantavan.game"; }
        }

        /// <summary>
        /// Opens an address in the device's browser; here the address is logged.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }
}
