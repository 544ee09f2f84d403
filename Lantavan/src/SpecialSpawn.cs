using System;

/// <summary>
/// Used to generate special events during a game, like bombs appearing over time.
/// </summary>
[Serializable]
public class SpecialSpawn
{
    /// <summary>
    /// Serializable so each config can set these in the inspector; the defaults apply otherwise.
    /// </summary>
    public SpawnType type;
    public float percentage = 0.1f;
    public int interval = 1;
    public int fieldAmount = 1;
}
