// Stand-in for UnityEngine.Bounds: an axis-aligned box that can grow to take in points.
namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box.
    /// </summary>
    public struct Bounds
    {
        private Vector3 _min;
        private Vector3 _max;

        public Bounds(Vector3 center, Vector3 size)
        {
            Vector3 half = size / 2f;
            _min = center - half;
            _max = center + half;
        }

        /// <summary>
        /// The middle of the box.
        /// </summary>
        public Vector3 center
        {
            get { return (_min + _max) / 2f; }
        }

        /// <summary>
        /// Grows the box so that it contains the point.
        /// </summary>
        public void Encapsulate(Vector3 point)
        {
            _min = new Vector3(Mathf.Min(_min.x, point.x), Mathf.Min(_min.y, point.y), Mathf.Min(_min.z, point.z));
            _max = new Vector3(Max(_max.x, point.x), Max(_max.y, point.y), Max(_max.z, point.z));
        }

        private static float Max(float a, float b)
        {
            return a > b ? a : b;
        }
    }
}
