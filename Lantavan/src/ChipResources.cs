using UnityEngine;

/// <summary>
/// The looks of the chip colours: sprites, colours and score text colours.
/// </summary>
public class ChipResources : MonoBehaviour
{
    /// <summary>
    /// One sprite per colour index.
    /// </summary>
    [SerializeField]
    private Sprite[] _sprites;

    /// <summary>
    /// Red, green, blue, yellow, purple and orange, in colour index order.
    /// </summary>
    private static readonly Color[] _colors =
    {
        new Color(0.9f, 0.2f, 0.2f, 1f),
        new Color(0.3f, 0.8f, 0.3f, 1f),
        new Color(0.2f, 0.4f, 0.9f, 1f),
        new Color(1f, 0.85f, 0.2f, 1f),
        new Color(0.6f, 0.3f, 0.8f, 1f),
        new Color(1f, 0.55f, 0.1f, 1f)
    };

    public Sprite GetSprite(int id)
    {
        return _sprites[Mathf.Clamp(id, 0, _sprites.Length - 1)];
    }

    public Color GetColor(int id)
    {
        return _colors[Mathf.Clamp(id, 0, _colors.Length - 1)];
    }

    /// <summary>
    /// A negative id (scores without a chip colour) gets white.
    /// </summary>
    public Color GetScoreColor(int id)
    {
        return (id < 0) ? Color.white : GetColor(id);
    }
}
