// Stand-in for UnityEngine.UI.Image: a UI element showing a sprite.
namespace UnityEngine.UI
{
    /// <summary>
    /// Shows a sprite.
    /// </summary>
    public class Image : MaskableGraphic
    {
        /// <summary>
        /// The sprite shown.
        /// </summary>
        public Sprite sprite { get; set; }

        /// <summary>
        /// The shown part of a filled image, 0 to 1.
        /// </summary>
        public float fillAmount { get; set; } = 1f;
    }
}
