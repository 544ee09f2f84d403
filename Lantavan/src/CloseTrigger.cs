/// <summary>
/// What closes a tutorial tip.
/// </summary>
public enum CloseTrigger
{
    /// <summary>The next tap; the only trigger that honours Escape.</summary>
    NextTap,
    /// <summary>The player's next match (MatchMediator.OnMatch).</summary>
    NextMatch,
    /// <summary>The end of the current state (StateMachine.OnStateEnding).</summary>
    StateChange,
    /// <summary>1.5 seconds after opening.</summary>
    ShortDelay,
    /// <summary>The tip's own buttons or the tutorial code close it.</summary>
    HandleSelf
}
