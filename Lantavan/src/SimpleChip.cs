/*
 * Plain chip behaviour on top of Chip. Init sets the chip's id and perfect flag and picks its
 * sprite by id. DestroyFromChip runs a 0.1 second coroutine that marks the chip as matching, then
 * detaches it and hands it back through Chip.Return. The matching flag keeps
 * SessionAssistant.main.matching counting the chips in that pause, and OnDestroy and OnChipReturn
 * clear the flag so that the count does not stay raised.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The plain coloured chip. Matched, it stays a moment, then leaves the board.
/// </summary>
[RequireComponent(typeof(Chip))]
public class SimpleChip : ChipDestroyable
{
    public Chip chip;

    public SpriteRenderer spriteRenderer;

    private bool _matching;

    /// <summary>
    /// Only real changes move the session's matching counter.
    /// </summary>
    public bool matching
    {
        get { return _matching; }
        protected set
        {
            // Setting the same value again does nothing, so the counter moves once per real
            // change, and OnDestroy after a return does not subtract a second time.
            if (value == _matching) { return; }
            _matching = value;

            if (_matching)
            {
                SessionAssistant.main.matching++;
            }
            else
            {
                SessionAssistant.main.matching--;
            }
        }
    }

    private void Awake()
    {
        chip = GetComponent<Chip>();
        // Awake sets chipType every time, replacing any value the Chip had.
        chip.chipType = "SimpleChip";
    }

    private void OnDestroy()
    {
        matching = false;
    }

    public virtual void Init(int id, bool perfect = false)
    {
        chip.id = id;
        chip.perfect = perfect;
        UpdateGraphic(id, perfect);
    }

    protected virtual void UpdateGraphic(int id, bool perfect)
    {
        if (spriteRenderer != null)
        {
            spriteRenderer.sprite = MatchResources.Chips.GetSprite(id);
        }
    }

    public override void OnChipReturn()
    {
        base.OnChipReturn();
        matching = false;
    }

    public override void DestroyFromChip()
    {
        StartCoroutine(DestroyChipFunction());
    }

    private IEnumerator DestroyChipFunction()
    {
        matching = true;
        yield return new WaitForSeconds(0.1f);
        matching = false;
        chip.ParentRemove();
        chip.Return();
    }
}
