// Stand-in for UnityEngine.Rect: an axis-aligned rectangle on screen or in a texture.
namespace UnityEngine
{
    /// <summary>
    /// A rectangle given by its corner and size; only the size is kept.
    /// </summary>
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
            this.height = height;
        }

        public float width { get; set; }

        public float height { get; set; }
    }
}
