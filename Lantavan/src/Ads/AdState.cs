namespace Ads
{
    /// <summary>
    /// How an ad ended. The names go into analytics events ("Ads:" + state) and keep their callers'
    /// spellings.
    /// </summary>
    public enum AdState
    {
        /// <summary>
        /// An interstitial was shown.
        /// </summary>
        InterstitialShown,

        /// <summary>
        /// A rewarded video was watched to the end, so the reward is due.
        /// </summary>
        IncentiviedComplete,

        /// <summary>
        /// A rewarded video was closed before its end.
        /// </summary>
        IncentivisedIncomplete,

        /// <summary>
        /// No ad could be shown.
        /// </summary>
        Failed
    }
}
