// Stand-in for UnityEngine.Sprite: an image shown by UI Images and SpriteRenderers, cut from a Texture2D.
namespace UnityEngine
{
    /// <summary>
    /// A sprite: a rectangle of a texture. Its <see cref="texture"/> is the whole texture (atlas).
    /// </summary>
    public sealed class Sprite : Object
    {
        /// <summary>
        /// A blank sprite on a 1x1 texture.
        /// </summary>
        internal Sprite()
            : this(new Texture2D())
        {
        }

        private Sprite(Texture2D texture)
        {
            this.texture = texture;
        }

        /// <summary>
        /// The texture the sprite is cut from.
        /// </summary>
        public Texture2D texture { get; private set; }

        /// <summary>
        /// A sprite showing the given area of a texture; the pivot is relative to that area.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite(texture);
        }
    }
}
