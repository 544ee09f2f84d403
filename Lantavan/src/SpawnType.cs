/// <summary>
/// How a special (stone, burner, droppable) spawns; SpecialSpawnTracker reads it.
/// </summary>
public enum SpawnType
{
    /// <summary>With probability <c>percentage</c> at each refill.</summary>
    Random,
    /// <summary>Once <c>interval</c> moves or seconds have passed since the last one.</summary>
    Periodic,
    /// <summary>Keep <c>fieldAmount</c> of the special on the board.</summary>
    Field,
    /// <summary>Fill up to <c>fieldAmount</c> first, then spawn periodically.</summary>
    PeriodicField
}
