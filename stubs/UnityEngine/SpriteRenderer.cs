// Stand-in for UnityEngine.SpriteRenderer: draws a sprite in the scene (state only).
namespace UnityEngine
{
    /// <summary>
    /// Draws a sprite tinted by a colour.
    /// </summary>
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }
}
