// Stand-in for UnityEngine.Color: an RGBA colour with float channels from 0 to 1.
namespace UnityEngine
{
    /// <summary>
    /// An RGBA colour.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }
    }
}
