/// <summary>
/// The look of a level.
/// </summary>
public enum LevelType
{
    Normal,
    Quest,
    Hard
}
