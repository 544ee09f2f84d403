using UnityEngine;

/// <summary>
/// A cell of the board. Walls on its sides block swaps across them.
/// </summary>
[RequireComponent(typeof(SlotForChip))]
public class Slot : MonoBehaviour
{
    public int x;
    public int y;

    [System.NonSerialized]
    public SlotForChip slotForChip;

    /// <summary>
    /// The jelly under the chip; null when there is none.
    /// </summary>
    [System.NonSerialized]
    public Jelly jelly;

    /// <summary>
    /// One bit per Side.
    /// </summary>
    private int _walls;

    public Chip Chip
    {
        get { return slotForChip.chip; }
    }

    public void SetWall(Side side)
    {
        _walls |= 1 << (int)side;
    }

    public bool HasWall(Side side)
    {
        return (_walls & (1 << (int)side)) != 0;
    }
}
