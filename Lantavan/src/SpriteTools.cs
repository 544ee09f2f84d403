using UnityEngine;

/// <summary>
/// Helpers for making sprites at run time.
/// </summary>
public static class SpriteTools
{
    /// <summary>
    /// A sprite covering the whole texture, pivoted at its centre (e.g. a downloaded avatar).
    /// </summary>
    public static Sprite SpriteFromTexture(Texture2D texture)
    {
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
