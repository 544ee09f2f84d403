// Stand-in for UnityEngine.TextureFormat: pixel formats of a Texture2D.
namespace UnityEngine
{
    /// <summary>
    /// Pixel formats.
    /// </summary>
    public enum TextureFormat
    {
        /// <summary>
        /// 8 bits each of red, green and blue.
        /// </summary>
        RGB24 = 3
    }
}
