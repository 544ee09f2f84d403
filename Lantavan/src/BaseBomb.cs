/*
 * Shared setup for bomb chips. Init gives the Chip on the same object its color id, sprite and
 * type string, records the current event count as its birth, plays a spawn sound and starts the
 * passive particles. The matching flag keeps SessionAssistant.main.matching counted, and both
 * returning the chip and destroying the object clear the flag so that bomb's share of the counter
 * is released.
 */
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Base class for all the bombs.
/// </summary>
[RequireComponent(typeof(Chip))]
public abstract class BaseBomb : ChipDestroyable
{
    protected Chip chip;

    /// <summary>
    /// The round the bomb was formed.
    /// </summary>
    protected int birth;

    [FormerlySerializedAs("spriteRenderOverride")]
    public SpriteRenderer spriteRenderer;

    public ParticleSystem passiveParticles;
    public ParticleSystem explosiveParticles;

    protected bool mMatching;

    protected abstract string BombType { get; }

    protected abstract string CreationSound { get; }

    protected bool matching
    {
        get { return mMatching; }
        set
        {
            // Ignoring unchanged values keeps each bomb's share of the shared counter at zero or
            // one, so repeated sets of true or false cannot make it drift.
            if (value == mMatching) { return; }
            mMatching = value;

            if (mMatching)
            {
                SessionAssistant.main.matching++;
            }
            else
            {
                SessionAssistant.main.matching--;
            }
        }
    }

    public override void OnChipReturn()
    {
        base.OnChipReturn();
        matching = false;
    }

    private void OnDestroy()
    {
        matching = false;
    }

    public virtual void Init(int id)
    {
        if (chip == null) { chip = GetComponent<Chip>(); }
        chip.id = id;

        if (spriteRenderer != null)  spriteRenderer.sprite = MatchResources.Chips.GetSprite(id);

        chip.chipType = BombType;
        birth = SessionAssistant.main.eventCount;

        PlayInitSound();

        if (passiveParticles != null) { passiveParticles.Play(); }
    }

    private void PlayInitSound()
    {
        // Without a session there is no BurningBombs setting to read, so no sound plays.
        if (!SessionAssistant.main) { return; }

        if (SessionAssistant.main.BurningBombs)
        {
            AudioController.Instance.PlaySound("BonusBoosterSpawning", 1f, false, 0.1f, 0f, 1f, false, false, 0.2f);
        }
        else
        {
            AudioController.Instance.PlaySound(CreationSound, 1f, true, 0.1f, 0f, 1f, false, false, 0.2f);
        }
    }
}
