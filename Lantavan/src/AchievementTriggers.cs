/// <summary>
/// The moments that earn achievements. Each one completes its achievement through Achievements, which
/// does nothing unless the game service is logged in.
/// </summary>
public static class AchievementTriggers
{
    #region Variables

    private const string _RISING_STAR = "RisingStar";
    private const string _THERE_IS_NO_SPOON = "ThereIsNoSpoon";
    private const string _JUST_POPPING_BY = "JustPoppingBy";
    private const double _COMPLETE = 100.0;

    #endregion

    #region Methods

    /// <summary>
    /// A level won with three stars.
    /// </summary>
    public static void UnlockRisingStar(int stars)
    {
        if (stars == 3)
        {
            Achievements.UpdateAchievement(_RISING_STAR, _COMPLETE);
        }
    }

    /// <summary>
    /// The Spatula unlocked.
    /// </summary>
    public static void UpdateThereIsNoSpoon()
    {
        Achievements.UpdateAchievement(_THERE_IS_NO_SPOON, _COMPLETE);
    }

    /// <summary>
    /// A friend's restaurant visited.
    /// </summary>
    public static void UpdateJustPoppingBy()
    {
        Achievements.UpdateAchievement(_JUST_POPPING_BY, _COMPLETE);
    }

    #endregion
}
