using UnityEngine;

/// <summary>
/// The logic of a chip: how it is destroyed and what it releases when it goes back.
/// </summary>
public abstract class ChipDestroyable : MonoBehaviour
{
    /// <summary>
    /// Called when the chip is returned; overrides release their matching count and tracking.
    /// </summary>
    public virtual void OnChipReturn()
    {
    }

    /// <summary>
    /// Starts the destroy sequence.
    /// </summary>
    public abstract void DestroyFromChip();

    /// <summary>
    /// True for chips that no bomb may be placed on.
    /// </summary>
    public virtual bool DoesBlockSpecials()
    {
        return false;
    }
}
