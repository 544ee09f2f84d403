// The stand-in's own frame runner (the Unity player's loop); not part of Unity's API.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own frame runner (the Unity player's loop); not part of Unity's API. The player and the tests
    /// call it: <see cref="Reset"/> once, then <see cref="Frame"/> or <see cref="Advance"/>.
    /// </summary>
    public static class EngineLoop
    {
        /// <summary>
        /// Seconds of game time per frame.
        /// </summary>
        public const float Step = 1f / 30f;

        /// <summary>
        /// The number of the current frame (0 before the first).
        /// </summary>
        internal static int FrameCount;

        /// <summary>
        /// Every live scene GameObject (active or not), in creation order.
        /// </summary>
        public static IEnumerable<GameObject> AllObjects
        {
            get { return Scene.Objects.ToArray(); }
        }

        /// <summary>
        /// Destroys every object at once (OnDisable/OnDestroy), drops coroutines, sets game time back to 0 and
        /// clears the loaded resources and the PlayerPrefs read from disk.
        /// </summary>
        public static void Reset()
        {
            Scene.Clear();
            Coroutines.Clear();
            FrameCount = 0;
            Time.Exact = 0;
            Resources.ClearCache();
            PlayerPrefs.Forget();
        }

        /// <summary>
        /// One frame of <see cref="Step"/> seconds: input and GUI frame start, Start, Update, coroutines, OnGUI,
        /// end-of-frame coroutines, deferred destroys.
        /// </summary>
        public static void Frame()
        {
            FrameCount++;
            Time.Exact += Step;
            Input.NextFrame();
            GUI.NextFrame();
            Scene.RunStarts();
            Scene.RunEach(MagicMethods.Update, true);
            Coroutines.RunFramePass();
            Scene.RunEach(MagicMethods.OnGUI, false);
            Coroutines.RunEndOfFramePass();
            Scene.DestroyPending();
        }

        /// <summary>
        /// Runs frames until that much game time has passed (at least one frame).
        /// </summary>
        public static void Advance(float seconds)
        {
            double until = Time.Exact + seconds;
            do
            {
                Frame();
            }
            while (Time.Exact < until - 1e-6);
        }
    }
}
