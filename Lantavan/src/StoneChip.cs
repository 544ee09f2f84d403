/*
 * Runs a blocking stone chip. Destroying it marks it matching briefly, removes it from its slot,
 * places a crush effect and waits for its shrink animation before destroying the object. Its Stone
 * count in SpecialSpawnTracker is released once.
 */
using UnityEngine;

[RequireComponent(typeof(Chip))]
public class StoneChip : ChipDestroyable
{
    public Chip chip;

    private bool mMatching;

    private bool _trackingReported;

    public bool matching
    {
        get
        {
            return mMatching;
        }
        set
        {
            // Only real changes touch the shared session counter, so repeated sets keep the
            // increments and decrements paired.
            if (value == mMatching)
            {
                return;
            }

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

    private void OnDestroy()
    {
        // This releases the counter if the object is destroyed mid-coroutine, and reports the
        // stone if that has not happened yet.
        matching = false;
        ReportTracking();
    }

    private void OnEnable()
    {
        // A re-enabled object can report its removal again.
        _trackingReported = false;
    }

    private void Awake()
    {
        chip = GetComponent<Chip>();
        chip.chipType = "SimpleChip";
    }

    private void ReportTracking()
    {
        if (_trackingReported)
        {
            return;
        }

        _trackingReported = true;
        SpecialSpawnTracker.RemoveSpecial(SpecialSpawnTracker.SpecialType.Stone);
    }

    public override void OnChipReturn()
    {
        base.OnChipReturn();
        ReportTracking();
    }

    private System.Collections.IEnumerator DestroyChipFunction()
    {
        matching = true;
        AudioController.Instance.PlaySound("Cratehit", 1, true, 0.1f);
        GetComponent<Animation>().Play("Minimizing");
        ReportTracking();
        yield return new WaitForSeconds(0.1f);
        matching = false;
        chip.ParentRemove();
        GameObject stoneCrush = MatchResources.Item.GetStoneCrush();
        stoneCrush.transform.position = base.transform.position;
        // Polls once per frame until the shrink animation ends, then destroys the object.
        while (GetComponent<Animation>().isPlaying)
        {
            yield return 0;
        }
        Destroy(gameObject);
    }

    public override void DestroyFromChip()
    {
        StartCoroutine(DestroyChipFunction());
    }

    public override bool DoesBlockSpecials()
    {
        return true;
    }
}
