// Stand-in for UnityEngine.Random: the engine's seedable random number generator.
namespace UnityEngine
{
    /// <summary>
    /// Random numbers. Setting <see cref="seed"/> restarts the sequence, so the same seed gives the same numbers.
    /// </summary>
    public static class Random
    {
        private static int _seed = System.Environment.TickCount;
        private static System.Random _generator = new System.Random(_seed);

        /// <summary>
        /// The seed of the current sequence; setting it restarts the sequence from that seed.
        /// </summary>
        public static int seed
        {
            get { return _seed; }
            set
            {
                _seed = value;
                _generator = new System.Random(value);
            }
        }

        /// <summary>
        /// A float from 0 to 1, both included.
        /// </summary>
        public static float value
        {
            get { return (float)(_generator.Next(0, 16777217) / 16777216.0); }
        }

        /// <summary>
        /// An int from min (included) to max (excluded); min itself when the two are equal.
        /// </summary>
        public static int Range(int min, int max)
        {
            if (min == max) { return min; }
            return min < max ? _generator.Next(min, max) : _generator.Next(max + 1, min + 1);
        }

        /// <summary>
        /// A float from min to max, both included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
