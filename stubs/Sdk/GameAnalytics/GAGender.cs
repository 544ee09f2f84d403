// Stand-in for GameAnalyticsSDK.GAGender: the player's gender as GameAnalytics records it.
namespace GameAnalyticsSDK
{
    /// <summary>
    /// The player's gender.
    /// </summary>
    public enum GAGender
    {
        male = 1,
        female = 2
    }
}
