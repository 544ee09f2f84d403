using UnityEngine;

/// <summary>
/// A piece on the board. Its logic component (a ChipDestroyable) says how it is destroyed; a chip without
/// one (a droppable) is simply taken off. Chips are not pooled: returning one destroys it.
/// </summary>
public class Chip : MonoBehaviour
{
    /// <summary>
    /// The colour index; -1 for chips without a colour (stones, droppables), which never make lines.
    /// </summary>
    public int id = -1;

    public string chipType;

    /// <summary>
    /// A centre chip, worth extra score.
    /// </summary>
    public bool perfect;

    [System.NonSerialized]
    public SlotForChip parentSlot;

    private bool _destroying;

    /// <summary>
    /// True once the chip has been set off; it stays on the board until its logic removes it.
    /// </summary>
    public bool IsDestroying
    {
        get { return _destroying; }
    }

    /// <summary>
    /// Puts the chip into a slot, leaving the slot it was in.
    /// </summary>
    public void SetSlot(SlotForChip slot)
    {
        ParentRemove();
        parentSlot = slot;
        slot.chip = this;
        transform.position = slot.transform.position;
    }

    /// <summary>
    /// Detaches the chip from its slot, which becomes empty.
    /// </summary>
    public void ParentRemove()
    {
        if (parentSlot == null) { return; }

        if (parentSlot.chip == this)
        {
            parentSlot.chip = null;
        }
        parentSlot = null;
    }

    /// <summary>
    /// Lets the logic component release what it holds, then removes the chip.
    /// </summary>
    public void Return()
    {
        ChipDestroyable logic = GetComponent<ChipDestroyable>();
        if (logic != null)
        {
            logic.OnChipReturn();
        }

        ParentRemove();
        Destroy(gameObject);
    }

    /// <summary>
    /// Sets the chip off once; later calls do nothing.
    /// </summary>
    public void DestroyChip()
    {
        if (_destroying) { return; }
        _destroying = true;

        ChipDestroyable logic = GetComponent<ChipDestroyable>();
        if (logic != null)
        {
            logic.DestroyFromChip();
        }
        else
        {
            Return();
        }
    }
}
