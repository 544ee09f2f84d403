/// <summary>
/// A side of a slot: Top is the slot at y + 1, Right the slot at x + 1.
/// </summary>
public enum Side
{
    Top,
    Bottom,
    Right,
    Left
}
