// Stand-in for UnityEngine.Vector2: a 2D point or direction.
namespace UnityEngine
{
    /// <summary>
    /// A 2D vector of floats.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Drops z.
        /// </summary>
        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }
}
