using UnityEngine;
using UserInterface.Popups;
using UserInterface.System;

namespace UserInterface.States
{
    /// <summary>
    /// Control of the home (map) screen: the next level, the restaurant, the leaderboards, the options,
    /// lives and diamonds.
    /// </summary>
    public class LandingControl : UiControl
    {
        #region Inspector

        [SerializeField]
        private Animator _restaurantAnim;

        #endregion

        private void Start()
        {
            // Back from a level, the post-game steps come before the landing ones, the feed picks its
            // next toot by the puzzle counters and the rate request shows at its counts.
            if (GetState<LandingState>().FromLevel >= 0)
            {
                Mediators.Tutorial.TutorialMediator.CheckForStep(Mediators.Tutorial.GamePosition.PostGame);
                FeedHandler.Instance.StopContinuedFeed();
                FeedHandler.Instance.TriggerContinuedFeed();
                RateRequestPopup.CheckRatePopup();
            }
            Mediators.Tutorial.TutorialMediator.CheckForStep(Mediators.Tutorial.GamePosition.Landing);

            // A chapter just ended: its region intro shows once, after the landing steps that wait for it.
            if (ChapterMediator.ShowChapterIntro)
            {
                ChapterMediator.ShowChapterIntro = false;
                PopupMachine.Spawn(new RegionIntroPopup());
            }
        }

        #region Inspector Methods

        // The player opens these screens himself, so they show at once instead of queuing behind a
        // popup; the popups they open in turn (booster shop, login, credits) can then show over them.

        /// <summary>
        /// Opens the start-level popup for the next level to play.
        /// </summary>
        public void TapPlay()
        {
            PopupMachine.Spawn(new StartLevelPopup(Mediators.ProgressionMediator.GetCompletedLevels()), true);
        }

        public void TapRestaurant()
        {
            StateMachine.LoadNewState(new RestaurantState());
        }

        public void TapLeaderboards()
        {
            PopupMachine.Spawn(new LeaderboardsPopUp(), true);
        }

        public void TapOptions()
        {
            PopupMachine.Spawn(new OptionsPopup(true), true);
        }

        public void TapLives()
        {
            Overlays.CurrencyBar.Instance.TapLives();
        }

        public void TapDiamonds()
        {
            Overlays.CurrencyBar.Instance.TapDiamonds();
        }

        #endregion

        /// <summary>
        /// Makes the restaurant entry jiggle to invite a tap.
        /// </summary>
        public void JiggleRestaurant(bool on)
        {
            _restaurantAnim.SetBool("Jiggle", on);
        }
    }
}
