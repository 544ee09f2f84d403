// Stand-in for the Heyzap ads SDK (Heyzap.HeyzapAds): no ad network is reachable, so no ad is ever available.
using System;

namespace Heyzap
{
    /// <summary>
    /// Ad mediation. No ad network is reachable here, so there is never an ad to show.
    /// </summary>
    public static class HeyzapAds
    {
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
        /// Whether a rewarded video is ready to show: never.
        /// </summary>
        public static bool IsRewardedVideoAvailable()
        {
            return false;
        }

        /// <summary>
        /// Shows a rewarded video; calls back whether one was shown and whether it was watched to the end
        /// (none is shown).
        /// </summary>
        public static void ShowRewardedVideo(Action<bool, bool> onFinished)
        {
            onFinished(false, false);
        }
    }
}
