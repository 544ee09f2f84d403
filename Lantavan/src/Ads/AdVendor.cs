using System;
using Heyzap;

namespace Ads
{
    /// <summary>
    /// The game's ads over the Heyzap SDK: interstitials, and rewarded ("incentivised") videos. Nothing is
    /// available until Init has run.
    /// </summary>
    public static class AdVendor
    {
        #region Variables

        private static bool _initialised;

        /// <summary>
        /// Told how each interstitial ended.
        /// </summary>
        public static event Action<AdState> InterstitialListener;

        #endregion

        #region Methods

        /// <summary>
        /// Starts the SDK with the publisher's id.
        /// </summary>
        public static void Init(string publisherId)
        {
            HeyzapAds.Start(publisherId);
            _initialised = true;
        }

        public static bool InterstitialAvailable()
        {
            return _initialised && HeyzapAds.IsInterstitialAvailable();
        }

        public static void ShowInterstitial()
        {
            HeyzapAds.ShowInterstitial(shown =>
            {
                if (InterstitialListener != null)
                {
                    InterstitialListener(shown ? AdState.InterstitialShown : AdState.Failed);
                }
            });
        }

        public static bool IncentivisedAvailable()
        {
            return _initialised && HeyzapAds.IsRewardedVideoAvailable();
        }

        /// <summary>
        /// Shows a rewarded video and calls back with how it ended; the callback may be null.
        /// </summary>
        public static void ShowIncentivised(Action<AdState> callback)
        {
            HeyzapAds.ShowRewardedVideo((shown, watched) =>
            {
                if (callback != null)
                {
                    callback(!shown ? AdState.Failed : watched ? AdState.IncentiviedComplete : AdState.IncentivisedIncomplete);
                }
            });
        }

        #endregion
    }
}
