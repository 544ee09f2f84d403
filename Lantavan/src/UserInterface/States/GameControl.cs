using LANTAVAN.Localization;
using UnityEngine;
using UnityEngine.UI;
using UserInterface.Popups;
using UserInterface.System;

namespace UserInterface.States
{
    /// <summary>
    /// This is main controller for In-game UI.
    /// </summary>
    public class GameControl : UiControl
    {
        #region Inspector

        [SerializeField]
        private Text _boosterText;

        [SerializeField]
        private Animator _boosterAnim;

        [SerializeField]
        private Animator _airdropAnim;

        [SerializeField]
        private LerpImageColor _settingsColor;

        [SerializeField]
        private Image _settingsImage;

        [SerializeField]
        private GameObject _boosterTutBox;

        [SerializeField]
        private Text _boosterTutText;

        [SerializeField]
        private CanvasGroup _boosterGroup;

        #endregion

        public static GameControl Instance { get; private set; }

        private bool _boosterActive = false;

        #region Inspector Methods

        /// <summary>
        /// Display options window.
        /// </summary>
        public void TapOptions()
        {
            PopupMachine.Spawn(new PausePopup(), false);
        }

        private void Start()
        {
            // Instance is set in Start, not Awake, so the static tip and booster helpers do
            // nothing before this runs.
            Instance = this;

            // The booster pane always starts hidden, whatever state the animator was saved in.
            _boosterAnim.SetBool("Boost", false);
            _boosterActive = false;

            // Start game
            StartGame();

            // Load initial start popup
            PopupMachine.Spawn(new WinStripPopup(true,MatchMediator.IsQuestLevel()), false);

            // Tutorial
            Mediators.Tutorial.TutorialMediator.CheckForStep(Mediators.Tutorial.GamePosition.GameStart);

            // Clear the feed manager
            FeedHandler.Instance.ClearFeedMessage();

            AnalyticsMediator.FireLevelStart(MatchMediator.CurrentLevelIndex);
        }

        private void StartGame()
        {
            MatchMediator.LoadLevel(GetState<GameState>().LevelIndex);
        }
            

        /// <summary>
        /// Leave level.
        /// </summary>
        public void Quit()
        {
            StateMachine.LoadNewState(new LandingState());
        }

        /// <summary>
        /// Open the debug panel.
        /// </summary>
        public void OpenDebugPanel()
        {
            GameDebugPopup.SpawnSelf();
        }

        public void UseDebugFinger()
        {
        }

        #region Boosters

        /// <summary>
        /// Shows that a booster effect as game continues.
        /// </summary>
        /// <param name="textTag">Localization key.</param>
        public void ShowBoosterPane(string textTag)
        {
            // Showing a booster re-enables match input, so the booster itself has to block any
            // input it doesn't want.
            _boosterAnim.SetBool("Boost", true);
            _boosterActive = true;
            _boosterText.text = LocalizationMediator.Localize(textTag);
            MatchCamera.Instance.SetBoosterOverlay(true);
            // This only clears InputStop and never sets it.
            MatchMediator.InputStop = false;
        }

        /// <summary>
        /// Any booster has finished, so show game controls again
        /// </summary>
        public void ShowGamePane()
        {
            _boosterAnim.SetBool("Boost", false);
            _boosterActive = false;
            // This only reverses the animator, flag and overlay; InputStop is left as it is.
            MatchCamera.Instance.SetBoosterOverlay(false);
        }

        /// <summary>
        /// If a booster needs to add moves.
        /// </summary>
        public void StandInAddMoves()
        {
            SessionAssistant.main.AddExtra();
        }

        #endregion

        public void PlayAirdrop(bool fromRight)
        {
            // fromRight true fires the "Right" trigger and false fires "Left".
            _airdropAnim.SetTrigger(fromRight ? "Right" : "Left");
        }

        /// <summary>
        /// Hide the settings button.
        /// </summary>
        public void SettingsHide(bool isHide)
        {
            // A hidden settings button also stops taking taps because its raycast target is turned
            // off.
            _settingsImage.raycastTarget = !isHide;
            _settingsColor.SetStatus(isHide);
        }

        #endregion

        public bool IsBoosterActive() { return _boosterActive; }

        /// <summary>
        /// Display a booster explain tip.
        /// </summary>
        /// <param name="tag">Text key.</param>
        public static void ShowBoosterTutTip(string tag)
        {
            // Does nothing until Start has set Instance.
            if(Instance == null) { return; }
            Instance._boosterTutBox.SetActive(true);
            Instance._boosterTutText.text = LocalizationMediator.Localize(tag);
        }

        /// <summary>
        /// Stop displaying any tips, for the tutorial.
        /// </summary>
        public static void HideBoosterTutTip()
        {
            if (Instance == null) { return; }
            Instance._boosterTutBox.SetActive(false);
        }

        public static void SetBoostersInteractable(bool isInteractable)
        {
            if (Instance == null) { return; }

            // This only changes interactable; the group still blocks raycasts as before.
            Instance._boosterGroup.interactable = isInteractable;
        }
    }
}
