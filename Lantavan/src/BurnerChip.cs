/*
 * Runs a countdown chip that can lose the level. Each new swap recorded by the session lowers its
 * count by one, and the text and pulse animation follow that count. When the count sits at zero
 * while the session can wait, a static flag is raised and the burner loss is triggered. Init only
 * sets the swap baseline: nothing ticks until SetCount or AddMore gives a count.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Chip))]
public class BurnerChip : SimpleChip
{
    [SerializeField]
    private Animator _animator;

    [SerializeField]
    private Text _countdownText;

    [SerializeField]
    private SpriteRenderer _flameColor;

    [SerializeField]
    private ParticleSystem _explosion;

    [SerializeField]
    private SpriteRenderer _bgRenderer;

    /// <summary>
    /// A value of -1 in either field means not started, and Update skips the chip until both are
    /// set.
    /// </summary>
    private int _lastCount = -1;
    private int _currentCount = -1;

    private bool _trackingReported;

    /// <summary>
    /// This flag is shared by every burner, so once it is set all of them stop ticking until
    /// AddMore clears it.
    /// </summary>
    public static bool lossReported = false;

    public override void Init(int id, bool perfect = false)
    {
        base.Init(id, perfect);

        // Taking the current swap count as a baseline means swaps made before this chip existed
        // are not counted.
        _lastCount = SessionAssistant.main.swapEvent;
        _trackingReported = false;
    }

    protected override void UpdateGraphic(int id, bool perfect)
    {
        Color newColor = MatchResources.Chips.GetColor(id);

        if (_flameColor != null)
        {
            _flameColor.color = newColor;
        }

        _countdownText.color = newColor;
    }

    private void ReportTracking()
    {
        // Guard so the Burner count in the spawn tracker drops only once per Init, even when the
        // chip is destroyed and later returned.
        if (_trackingReported)
        {
            return;
        }

        _trackingReported = true;
        SpecialSpawnTracker.RemoveSpecial(SpecialSpawnTracker.SpecialType.Burner);
    }

    public override void OnChipReturn()
    {
        base.OnChipReturn();
        ReportTracking();
    }

    private System.Collections.IEnumerator DestroyChipFunction()
    {
        AudioController.Instance.PlaySound("Blockers_Burner_destroy", 1, false, 0.1f);
        matching = true;
        AudioController.Instance.PlayRandomFromGroup("Combo", 0.2f);
        _animator.SetTrigger("End");
        _animator.SetBool("Pulse", false);
        ReportTracking();
        yield return new WaitForSeconds(0.1f);
        matching = false;
        chip.ParentRemove();

        yield return new WaitForSeconds(0.1f);
        chip.Return();
    }

    private float _ticker;

    void Update()
    {
        if (lossReported || _lastCount < 0 || _currentCount < 0)
        {
            return;
        }

        // Zero must hold for more than 0.25 s of consecutive frames in which the session can wait
        // before the loss fires; any other frame resets the timer.
        if (_currentCount == 0 && SessionAssistant.main.CanIWait())
        {
            _ticker += Time.deltaTime;
            if (_ticker > 0.25f)
            {
                _ticker = 0;

                lossReported = true;
                MatchMediator.LoseFromBurner();
                return;
            }
        }
        else
        {
            _ticker = 0;
        }
        int currSwap = SessionAssistant.main.swapEvent;
        // A jump of several swaps within one frame still lowers the count by only one, because the
        // baseline moves straight to the newest value.
        if (currSwap <= _lastCount)
        {
            return;
        }

        _lastCount = currSwap;
        SetCount(_currentCount - 1);
    }

    public override void DestroyFromChip()
    {
        StartCoroutine(DestroyChipFunction());
    }

    public void SetCount(int newCount)
    {
        // Clamping keeps a decrement from zero at zero instead of reaching -1, which would stop
        // Update.
        if (newCount < 0)
        {
            newCount = 0;
        }

        _currentCount = newCount;
        _countdownText.text = _currentCount.ToString();
        _animator.SetBool("Pulse", _currentCount <= 2);
    }

    public int GetCurrentCount()
    {
        return _currentCount;
    }

    public void AddMore(int count)
    {
        if (lossReported)
        {
            lossReported = false;
        }

        // An unset (-1) or empty count is replaced rather than added to: from -1, AddMore(5) gives
        // 5; from 3 it gives 8.
        if (_currentCount <= 0)
        {
            SetCount(count);
        }
        else
        {
            SetCount(_currentCount + count);
        }
    }

    public void ExplodeAnimation()
    {
        AudioController.Instance.PlaySound("BurnerBombExplosion", 1, false, 0.1f);
        _explosion.gameObject.SetActive(true);
        // Stop and Clear before Play make the effect restart from no particles.
        _explosion.Stop(true);
        _explosion.Clear(true);
        _explosion.Play(true);
        _bgRenderer.enabled = false;
    }

    public void ExplodeIfEmpty()
    {
        if (_currentCount <= 0)
        {
            ExplodeAnimation();
        }
    }
}
