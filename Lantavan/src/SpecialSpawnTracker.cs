/*
 * Decides whether a stone, burner or droppable special may spawn now, from the current level
 * profile's spawn settings. It keeps, per type, a count of live specials and the moves or time
 * left at the last spawn. Reset must run before any other method, since it creates the arrays they
 * index. The chip classes call RemoveSpecial when a special leaves the board.
 */
using UnityEngine;

/// <summary>
/// Tracks per-level count and last-spawn bookkeeping for burner/stone/droppable
/// special spawners.
/// </summary>
public static class SpecialSpawnTracker
{
    public enum SpecialType
    {
        Stone,
        Burner,
        Droppable
    }

    /// <summary>
    /// Both arrays are indexed by the enum's integer value; a _lastSpawn of -1 means none has
    /// spawned yet.
    /// </summary>
    private static int[] _remaining;
    private static int[] _lastSpawn;

    public static void Reset()
    {
        // Sizing the arrays from the number of enum members keeps every type's index inside them.
        int count = System.Enum.GetNames(typeof(SpecialType)).Length;
        _remaining = new int[count];
        _lastSpawn = new int[count];
        for (int i = 0; i < count; i++)
        {
            _remaining[i] = 0;
            _lastSpawn[i] = -1;
        }
    }

    public static bool CanSpawnSpecial(SpecialType type)
    {
        int i = (int)type;
        SpecialSpawn spawn = GetSpawn(type);
        if (spawn == null)
        {
            return false;
        }

        switch (spawn.type)
        {
            case SpawnType.Random:
                // percentage is compared with a value in 0..1, so 0.25 passes about a quarter of
                // the time.
                return Random.value < spawn.percentage;
            case SpawnType.Periodic:
                {
                    if (MatchMediator.CurrentProfile.limitation == LimitationType.Moves)
                    {
                        int moves = SessionAssistant.main.MovesRemaining;
                        // Moves count down, so last minus current is the number of moves since
                        // that spawn: last spawn at 20 and now 17, with interval 3, gives 3 >= 3,
                        // so true.
                        return _lastSpawn[i] < 0 || (_lastSpawn[i] - moves) >= spawn.interval;
                    }
                    else
                    {
                        float time = SessionAssistant.main.timeLeft;
                        return _lastSpawn[i] < 0 || (_lastSpawn[i] - time) >= spawn.interval;
                    }
                }
            case SpawnType.Field:
                // Spawning is allowed while fewer than fieldAmount of this type are live.
                return _remaining[i] < spawn.fieldAmount;
            case SpawnType.PeriodicField:
                // The field fills up to fieldAmount first, then falls back to the same periodic
                // rule.
                if (_remaining[i] < spawn.fieldAmount)
                {
                    return true;
                }

                if (MatchMediator.CurrentProfile.limitation == LimitationType.Moves)
                {
                    int moves = SessionAssistant.main.MovesRemaining;
                    return _lastSpawn[i] < 0 || (_lastSpawn[i] - moves) >= spawn.interval;
                }
                else
                {
                    float time = SessionAssistant.main.timeLeft;
                    return _lastSpawn[i] < 0 || (_lastSpawn[i] - time) >= spawn.interval;
                }
        }

        return false;
    }

    public static void SpawnSpecial(SpecialType type)
    {
        int i = (int)type;
        _remaining[i]++;
        // Time left is rounded because the array holds ints.
        _lastSpawn[i] = (MatchMediator.CurrentProfile.limitation == LimitationType.Moves) ? SessionAssistant.main.MovesRemaining : Mathf.RoundToInt(SessionAssistant.main.timeLeft);
    }

    public static void RemoveSpecial(SpecialType type)
    {
        // There is no lower bound here; the chip classes shown guard their calls so that each chip
        // subtracts once.
        _remaining[(int)type]--;
    }

    private static SpecialSpawn GetSpawn(SpecialType type)
    {
        switch (type)
        {
            case SpecialType.Stone:
                return MatchMediator.CurrentProfile.stoneSpawn;
            case SpecialType.Burner:
                return MatchMediator.CurrentProfile.burnerSpawn;
            case SpecialType.Droppable:
                return MatchMediator.CurrentProfile.droppableSpawn;
        }

        // Unknown types give null, which CanSpawnSpecial treats as not spawnable.
        return null;
    }
}
