/// <summary>
/// What limits a level: a number of moves or a number of seconds.
/// </summary>
public enum LimitationType
{
    Moves,
    Time
}
