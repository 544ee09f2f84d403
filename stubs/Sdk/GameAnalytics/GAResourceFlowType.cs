// Stand-in for GameAnalyticsSDK.GAResourceFlowType: whether a resource was gained or spent.
namespace GameAnalyticsSDK
{
    /// <summary>
    /// The direction of a resource event.
    /// </summary>
    public enum GAResourceFlowType
    {
        Source = 1,
        Sink = 2
    }
}
