using System;
using UnityEngine;
using UnityEngine.UI;
using LANTAVAN.Localization;
using UserInterface.States;
using UserInterface.System;

namespace UserInterface.Popups
{
    /// <summary>
    /// Control of the pre-level popup: the level's number and look, the pre-level boosters and Play.
    /// </summary>
    public class StartLevelControl : AnimatedPopupControl
    {
        [SerializeField]
        private Text _levelText;

        /// <summary>
        /// Fires with the level's type when the panel is set up.
        /// </summary>
        public static event Action<LevelType> OnPanelSet;

        private int _level;

        public override void BeginPopup()
        {
            base.BeginPopup();

            _level = GetPopup<StartLevelPopup>().level;
            // Levels are shown one-based.
            _levelText.text = string.Format(LocalizationMediator.Localize("startLevelLevel"), _level + 1);

            if (OnPanelSet != null)
            {
                OnPanelSet(MatchMediator.GetLevelType(_level));
            }
        }

        /// <summary>
        /// Spends a life and starts the level; without a life the get-life popup opens instead.
        /// </summary>
        public void TapPlay()
        {
            if (!LifeTracker.Instance.AttemptTakeLife())
            {
                PopupMachine.Spawn(new GetLifePopup(), true);
                return;
            }

            Close();
            StateMachine.LoadNewState(new GameState(_level));
        }
    }
}
