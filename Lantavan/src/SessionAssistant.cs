using System.Collections;
using Mediators;
using Mediators.Tutorial;
using Purchasing;
using UnityEngine;
using UserInterface.States;
using UserInterface.System;

/// <summary>
/// The running match: moves or time, score, the swap the player makes, the board resolving until it
/// settles, and the end of the level (won, or lost with the lose offer first).
/// </summary>
public class SessionAssistant : MonoBehaviour
{
    private enum SessionState
    {
        Playing,
        LoseOffer,
        Ended
    }

    /// <summary>
    /// Moves (or seconds, on a time level) that AddExtra gives.
    /// </summary>
    private const int _EXTRA_MOVES = 5;
    private const int _EXTRA_SECONDS = 15;

    public static SessionAssistant main;

    /// <summary>
    /// The number of chips busy matching.
    /// </summary>
    public int matching;

    /// <summary>
    /// Counts swaps and placed bombs.
    /// </summary>
    public int eventCount;

    /// <summary>
    /// Goes up by one for each successful swap.
    /// </summary>
    public int swapEvent;

    /// <summary>
    /// The seconds left on a time level.
    /// </summary>
    public float timeLeft;

    public int score;

    private LevelProfile _profile;
    private SessionState _state;
    private bool _settled;
    private bool _moveMade;
    private bool _burnerLost;
    private int _offers;

    /// <summary>
    /// No end-of-level move burn exists, so bombs are never created by one.
    /// </summary>
    public bool BurningBombs
    {
        get { return false; }
    }

    public int MovesRemaining
    {
        get { return MatchTurns.MovesRemaining; }
    }

    private void Awake()
    {
        main = this;
    }

    /// <summary>
    /// Starts the level: time, board, the selected pre-level boosters and the target bar.
    /// </summary>
    public void Begin(LevelProfile profile)
    {
        _profile = profile;
        timeLeft = (profile.limitation == LimitationType.Time) ? profile.limit : 0;
        _state = SessionState.Playing;

        FieldAssistant.main.Build(profile);
        PowerupStartLevelBooster.PlaceSelected();

        SugarTargetBar.UpdateIcons(profile.droppableMask);
        SugarTargetBar.ToggleRefresh(new int[] { MatchMediator.DroppablesRemaining() });
    }

    public void EventCounter()
    {
        eventCount++;
    }

    /// <summary>
    /// True once the board has settled: nothing is matching, falling or left to match.
    /// </summary>
    public bool CanIWait()
    {
        return matching == 0 && FieldAssistant.main.IsSettled();
    }

    public void AddExtra()
    {
        if (_profile.limitation == LimitationType.Time)
        {
            timeLeft += _EXTRA_SECONDS;
        }
        else
        {
            MatchTurns.MovesRemaining += _EXTRA_MOVES;
        }
    }

    /// <summary>
    /// The lowest count among the burners on the board; int.MaxValue when there is none.
    /// </summary>
    public int ReturnLowestBurner()
    {
        int lowest = int.MaxValue;
        SimpleChip[] chips = FieldAssistant.main.GetAllSimpleChips();
        for (int i = 0; i < chips.Length; i++)
        {
            BurnerChip burner = chips[i] as BurnerChip;
            if (burner != null && burner.GetCurrentCount() < lowest) { lowest = burner.GetCurrentCount(); }
        }
        return lowest;
    }

    /// <summary>
    /// A burner reached zero: the level is lost once the board has settled.
    /// </summary>
    public void LoseFromBurner()
    {
        _burnerLost = true;
    }

    /// <summary>
    /// The player dragged the chip in a slot towards a side. A swap that makes no line (or crosses a wall)
    /// is undone and costs nothing; otherwise it costs a move and the board resolves.
    /// </summary>
    public bool Swap(Slot slot, Side side)
    {
        if (_state != SessionState.Playing || !CanIWait() || !FieldAssistant.main.CanSwap(slot, side)) { return false; }

        Slot near = FieldAssistant.main.GetNearSlot(slot.x, slot.y, side);
        FieldAssistant.main.SwapChips(slot, near);
        if (!FieldAssistant.main.HasLine())
        {
            FieldAssistant.main.SwapChips(slot, near);
            return false;
        }

        // Assigning the moves (unchanged on a time level) also starts this move's combo from zero.
        MatchTurns.MovesRemaining = (_profile.limitation == LimitationType.Moves) ? MatchTurns.MovesRemaining - 1 : MatchTurns.MovesRemaining;
        FieldAssistant.main.DestroyMatches();
        swapEvent++;
        eventCount++;
        _moveMade = true;
        _settled = false;
        MatchMediator.RaiseMatch();
        return true;
    }

    private void Update()
    {
        if (_state != SessionState.Playing) { return; }

        if (_profile.limitation == LimitationType.Time && !MatchMediator.InputStop && !ControlAssistant.LockGameControl)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0f) { timeLeft = 0f; }
        }

        if (matching > 0) { return; }

        if (FieldAssistant.main.Fall() || FieldAssistant.main.DestroyMatches())
        {
            _settled = false;
            return;
        }

        if (!_settled)
        {
            _settled = true;
            OnSettled();
        }

        // The level ends only once no tutorial tip is waiting for the player's next match or tap.
        if (_state == SessionState.Playing && PopupMachine.GetActiveOfType<TipPopup>() == null)
        {
            CheckEnd();
        }
    }

    private void OnSettled()
    {
        if (!FieldAssistant.main.HasPossibleMove())
        {
            FieldAssistant.main.Shuffle();
        }

        if (_moveMade)
        {
            _moveMade = false;
            TutorialMediator.CheckForStep(GamePosition.InGame);
        }
    }

    #region End of level

    private void CheckEnd()
    {
        if (IsTargetMet())
        {
            Win();
        }
        else if (_burnerLost
            || (_profile.limitation == LimitationType.Moves && MatchTurns.MovesRemaining <= 0)
            || (_profile.limitation == LimitationType.Time && timeLeft <= 0))
        {
            OfferContinue();
        }
    }

    private bool IsTargetMet()
    {
        FieldAssistant field = FieldAssistant.main;
        switch (_profile.target)
        {
            case FieldTarget.Jelly:
                return field.JellyRemaining <= 0;
            case FieldTarget.Block:
                return field.StonesCrumbled >= _profile.targetAmount;
            case FieldTarget.SugarDrop:
                return field.DroppablesCollected >= _profile.targetAmount;
            default:
                return score >= _profile.stars[0];
        }
    }

    /// <summary>
    /// The stars a score earns; a won level has at least one.
    /// </summary>
    private int GetStars()
    {
        int stars = 1;
        for (int i = 1; i < _profile.stars.Length; i++)
        {
            if (score >= _profile.stars[i]) { stars = i + 1; }
        }
        return stars;
    }

    private void Win()
    {
        _state = SessionState.Ended;

        int level = MatchMediator.CurrentLevelIndex;
        int stars = GetStars();
        int previous = ProgressionMediator.GetLevelStars(level);
        ProgressionMediator.CompleteLevel(level, score, stars);
        AnalyticsMediator.FireLevelComplete(level, score);
        Debug.Log(string.Format("Level {0} won: score {1}, {2} stars", level + 1, score, stars));

        PopupMachine.Spawn(new WinPopup(stars, previous, score));
    }

    /// <summary>
    /// Out of moves or time, or a burner burnt out: the lose offer is shown. Its number grows with each
    /// offer in this level.
    /// </summary>
    private void OfferContinue()
    {
        _state = SessionState.LoseOffer;
        ShowOffer(LoseOfferProduct.CreateProduct(_offers++));
    }

    private void ShowOffer(LoseOfferProduct offer)
    {
        // The title says what ran out: a burner, the time or the moves.
        string title = _burnerLost ? "loseOfferTitleBurner" : _profile.limitation == LimitationType.Time ? "loseOfferTitleTime" : "loseOfferTitle";

        // Closing the popup without an answer (Back) gives up too.
        bool answered = false;
        PopupMachine.Spawn(new LoseOfferPopup(title, offer)
            .AddButton("loseOfferBuy", ButtonStyle.Confirm, () => { answered = true; BuyOffer(offer); })
            .AddButton("loseOfferGiveUp", ButtonStyle.Reject, () => { answered = true; Fail(); })
            .AddCloseAction(() => { if (!answered) { Fail(); } })
            .HideCloseButton());
    }

    /// <summary>
    /// Bought, the offer's moves, time, burner moves and bombs are applied and play goes on. Without enough
    /// premium currency the diamond store opens and the offer is shown again.
    /// </summary>
    private void BuyOffer(LoseOfferProduct offer)
    {
        Store.Purchase(offer, Currency.Premium, (result, receipt) =>
        {
            if (result == PurchaseResult.Success)
            {
                _burnerLost = false;
                _state = SessionState.Playing;
                _settled = false;
                return;
            }

            if (result == PurchaseResult.CantAfford)
            {
                PopupMachine.Spawn(new DiamondStorePopup(offer.Price(Currency.Premium)));
            }
            ShowOffer(offer);
        });
    }

    /// <summary>
    /// The offer was declined: the level fails, the lose banner shows, then play returns to Landing.
    /// </summary>
    private void Fail()
    {
        _state = SessionState.Ended;
        AnalyticsMediator.FireLevelFailed(MatchMediator.CurrentLevelIndex);

        WinStripPopup banner = new WinStripPopup(false, MatchMediator.IsQuestLevel(), true, false, _burnerLost);
        PopupMachine.Spawn(banner);
        StartCoroutine(LeaveAfter(banner.GetWaitTime()));
    }

    private IEnumerator LeaveAfter(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        StateMachine.LoadNewState(new LandingState());
    }

    #endregion
}
