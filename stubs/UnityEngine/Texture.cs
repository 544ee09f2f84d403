// Stand-in for UnityEngine.Texture: the base of image assets.
namespace UnityEngine
{
    /// <summary>
    /// An image asset with a size in pixels.
    /// </summary>
    public abstract class Texture : Object
    {
        public virtual int width { get; protected set; }

        public virtual int height { get; protected set; }
    }
}
