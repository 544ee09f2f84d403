/// <summary>
/// A level's goal.
/// </summary>
public enum FieldTarget
{
    /// <summary>Reach the first star score.</summary>
    Score,
    /// <summary>Clear every jelly on the board.</summary>
    Jelly,
    /// <summary>Crumble the level's amount of stones.</summary>
    Block,
    /// <summary>Bring the level's amount of droppables to the bottom.</summary>
    SugarDrop
}
