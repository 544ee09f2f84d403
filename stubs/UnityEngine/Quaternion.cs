// Stand-in for UnityEngine.Quaternion: a rotation, kept here as the euler angles it was made from.
namespace UnityEngine
{
    /// <summary>
    /// A rotation. Only built from euler angles and handed to a Transform, so it keeps those angles.
    /// </summary>
    public struct Quaternion
    {
        private Vector3 _euler;

        /// <summary>
        /// No rotation.
        /// </summary>
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        /// <summary>
        /// The rotation of z degrees around z, x degrees around x and y degrees around y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion q = new Quaternion();
            q._euler = new Vector3(x, y, z);
            return q;
        }

        /// <summary>
        /// The euler angles of this rotation, in degrees.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return _euler; }
        }
    }
}
