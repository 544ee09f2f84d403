// Stand-in for the Heyzap ads SDK (Heyzap.HeyzapAds): no ad network is reachable; a rewarded video only when a test loads one.
using System;

namespace Heyzap
{
    /// <summary>
    /// Ad mediation. No ad network is reachable here, so there is no ad to show unless a test's own call
    /// loads a rewarded video.
    /// </summary>
    public static class HeyzapAds
    {
        /// <summary>
        /// False: no rewarded video. Only a test's own call sets it true; then one video is ready, and showing it
        /// is watched to the end and uses it up.
        /// </summary>
        public static bool RewardedVideoLoaded;

        /// <summary>
        /// Shows the mediation test screen: the list of ad networks, which is empty.
        /// </summary>
        public static void ShowMediationTestSuite()
        {
            Console.WriteLine("HeyzapAds ShowMediationTestSuite: no ad networks available");
        }

        /// <summary>
        /// Starts the SDK for the publisher.
        /// </summary>
        public static void Start(string publisherId)
        {
            Console.WriteLine("HeyzapAds Start " + publisherId);
        }

        /// <summary>
        /// Whether an interstitial is ready to show: never.
        /// </summary>
        public static bool IsInterstitialAvailable()
        {
            return false;
        }

        /// <summary>
        /// Shows an interstitial; calls back whether one was shown (none is).
        /// </summary>
        public static void ShowInterstitial(Action<bool> onFinished)
        {
            onFinished(false);
        }

        /// <summary>
        /// Whether a rewarded video is ready to show: only when a test has loaded one.
        /// </summary>
        public static bool IsRewardedVideoAvailable()
        {
            return RewardedVideoLoaded;
        }

        /// <summary>
        /// Shows a rewarded video; calls back whether one was shown and whether it was watched to the end (a
        /// loaded one is both, and is used up).
        /// </summary>
        public static void ShowRewardedVideo(Action<bool, bool> onFinished)
        {
            bool shown = RewardedVideoLoaded;
            RewardedVideoLoaded = false;
            onFinished(shown, shown);
        }
    }
}
