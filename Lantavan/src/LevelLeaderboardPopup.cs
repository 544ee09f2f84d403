using UserInterface.System;

/// <summary>
/// The friends' score leaderboard of one level; its control is LevelLeaderboardControl.
/// </summary>
public class LevelLeaderboardPopup : Popup
{
    /// <summary>
    /// The zero-based level whose leaderboard is shown.
    /// </summary>
    public int level;

    public LevelLeaderboardPopup(int level)
    {
        this.level = level;
    }

    protected override string UiToLoad
    {
        get { return "Ui_LevelLeaderboard"; }
    }
}
