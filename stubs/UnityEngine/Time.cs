// Stand-in for UnityEngine.Time: game time, advanced by the frame runner (EngineLoop) in fixed steps.
namespace UnityEngine
{
    /// <summary>
    /// Game time. The runner advances it by <see cref="EngineLoop.Step"/> at the start of every frame.
    /// </summary>
    public static class Time
    {
        private static double _time;

        /// <summary>
        /// Seconds of game time since the start.
        /// </summary>
        public static float time
        {
            get { return (float)_time; }
        }

        /// <summary>
        /// Seconds the current frame covers.
        /// </summary>
        public static float deltaTime
        {
            get { return EngineLoop.Step; }
        }

        /// <summary>
        /// Game time at full precision, for the runner and the coroutine timers.
        /// </summary>
        internal static double Exact
        {
            get { return _time; }
            set { _time = value; }
        }
    }
}
