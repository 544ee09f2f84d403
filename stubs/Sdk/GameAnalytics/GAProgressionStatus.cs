// Stand-in for GameAnalyticsSDK.GAProgressionStatus: the stage of a progression event.
namespace GameAnalyticsSDK
{
    /// <summary>
    /// Whether a progression (level, tutorial) started, was completed or failed.
    /// </summary>
    public enum GAProgressionStatus
    {
        Start = 1,
        Complete = 2,
        Fail = 3
    }
}
