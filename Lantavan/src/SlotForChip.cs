using UnityEngine;

/// <summary>
/// The part of a slot that holds its chip.
/// </summary>
public class SlotForChip : MonoBehaviour
{
    [System.NonSerialized]
    public Slot slot;

    /// <summary>
    /// The chip in the slot; null while the slot is empty.
    /// </summary>
    [System.NonSerialized]
    public Chip chip;
}
