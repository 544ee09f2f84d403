namespace Mediators.Tutorial
{
    using System;
    using System.Collections.Generic;
    using LANTAVAN.Server;

    /// <summary>
    /// Runs TutorialData. Linear sets play one after another in list order; the position of the
    /// current one is saved with the user. Non-linear sets each run once, whenever a step of theirs
    /// is ready. Steps of a set run in order, each at the next CheckForStep for its position.
    /// </summary>
    public static class TutorialMediator
    {
        #region Fields

        /// <summary>
        /// Boosters in unlock order; entry i belongs to the non-linear set UN_SPATULA + i.
        /// </summary>
        private static readonly BoosterType[] _UNLOCK_BOOSTERS =
        {
            BoosterType.Spatula, BoosterType.Firework, BoosterType.Pot, BoosterType.Matchbox,
            BoosterType.Swap, BoosterType.Airdrop, BoosterType.Multi, BoosterType.Blowtorch
        };

        /// <summary>
        /// The next step of the current linear set. Kept for the session only, so an unfinished
        /// set starts again from its first step after a restart.
        /// </summary>
        private static int _linearStep;

        private static int[] _nonLinearSteps = new int[TutorialData.NonLinearSets.Count];

        /// <summary>
        /// The set whose step ran last; the skip button acts on it.
        /// </summary>
        private static TutorialSet _activeSet;

        #endregion

        /// <summary>
        /// Fires when the player skips the current set, so open tips close.
        /// </summary>
        public static event Action OnTutorialSkip;

        /// <summary>
        /// A newly loaded user starts its sets from their saved progress, not from the steps of the one before.
        /// </summary>
        static TutorialMediator()
        {
            UserAssistant.UserUpdatedEvent += () =>
            {
                _linearStep = 0;
                _nonLinearSteps = new int[TutorialData.NonLinearSets.Count];
                _activeSet = null;
            };
        }

        #region Properties

        /// <summary>
        /// The names of the linear sets already passed, in list order.
        /// </summary>
        public static ICollection<string> CheckPointsCleared
        {
            get
            {
                var cleared = new List<string>();
                int index = Math.Min(GameStateAssistant.LinearTuteIndex, TutorialData.LinearSets.Count);
                for (int i = 0; i < index; i++)
                {
                    cleared.Add(TutorialData.LinearSets[i].Name);
                }
                return cleared;
            }
        }

        /// <summary>
        /// True while the last step that ran belongs to the current linear set and that set has a
        /// skip button position.
        /// </summary>
        public static bool CanSkip
        {
            get
            {
                return _activeSet != null && _activeSet.ScreenPos != ScreenPos.None && _activeSet == CurrentLinearSet();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the next step of the current linear set and the next step of every unfinished
        /// non-linear set, when the step waits for this position and its IsReady returns true.
        /// Returns true when a step ran.
        /// </summary>
        public static bool CheckForStep(GamePosition position)
        {
            bool ran = false;
            PassOverPlayedSets();

            TutorialSet linear = CurrentLinearSet();
            if (linear != null && RunStep(linear, ref _linearStep, position))
            {
                ran = true;
            }

            for (int i = 0; i < TutorialData.NonLinearSets.Count; i++)
            {
                if (GameStateAssistant.IsNonLinTuteComplete(i))
                {
                    continue;
                }

                if (RunStep(TutorialData.NonLinearSets[i], ref _nonLinearSteps[i], position))
                {
                    ran = true;
                }
            }

            return ran;
        }

        /// <summary>
        /// Ends the current linear set without its completion action and closes its tips.
        /// </summary>
        public static void SkipCurrentSet()
        {
            if (!CanSkip)
            {
                return;
            }

            TutorialSet set = _activeSet;
            _activeSet = null;
            AdvanceLinear();
            TutorialDarkener.Remove();

            if (OnTutorialSkip != null)
            {
                OnTutorialSkip();
            }

            set.End(false);
        }

        /// <summary>
        /// The old tutorial gave boosters without the unlock sets. A player who already holds a
        /// booster has it unlocked, so its unlock set is marked complete and does not run again.
        /// </summary>
        public static void TransferOldTutorialBoosters()
        {
            for (int i = 0; i < _UNLOCK_BOOSTERS.Length; i++)
            {
                int index = TutorialData.UN_SPATULA + i;
                if (!GameStateAssistant.IsNonLinTuteComplete(index) && GameStateAssistant.GetBoosterCount(_UNLOCK_BOOSTERS[i]) > 0)
                {
                    GameStateAssistant.SetNonLinTuteComplete(index);
                }
            }
        }

        private static TutorialSet CurrentLinearSet()
        {
            int index = GameStateAssistant.LinearTuteIndex;
            return index < TutorialData.LinearSets.Count ? TutorialData.LinearSets[index] : null;
        }

        /// <summary>
        /// The step counter moves on before the action runs, so an action that asks for the next
        /// step at once gets it. A finished set is recorded before its last action runs, and its
        /// completion action runs after it.
        /// </summary>
        private static bool RunStep(TutorialSet set, ref int stepIndex, GamePosition position)
        {
            TutorialStep step = set.Steps[stepIndex];
            if (step.GamePosition != position || !step.IsReady())
            {
                return false;
            }

            _activeSet = set;
            stepIndex++;
            bool last = stepIndex >= set.Steps.Count;
            bool linear = set == CurrentLinearSet();
            int index = linear ? GameStateAssistant.LinearTuteIndex : TutorialData.NonLinearSets.IndexOf(set);

            if (stepIndex == 1 && linear)
            {
                AnalyticsMediator.FireTutorialStepStart(index);
            }

            if (last)
            {
                stepIndex = 0;
                if (linear)
                {
                    AdvanceLinear();
                }
                else
                {
                    GameStateAssistant.SetNonLinTuteComplete(index);
                }
            }

            step.action();

            if (last)
            {
                if (linear)
                {
                    AnalyticsMediator.FireTutorialStepComplete(index);
                }
                set.End(true);
            }
            return true;
        }

        private static void AdvanceLinear()
        {
            _linearStep = 0;
            GameStateAssistant.LinearTuteIndex = GameStateAssistant.LinearTuteIndex + 1;
        }

        /// <summary>
        /// A linear set whose level lies more than one level behind the completed levels can no
        /// longer become ready (for example after a transfer), so it is passed over.
        /// </summary>
        private static void PassOverPlayedSets()
        {
            int completed = ProgressionMediator.GetCompletedLevels();
            TutorialSet set = CurrentLinearSet();
            while (set != null && set.Level >= 0 && completed > set.Level + 1)
            {
                bool started = _linearStep > 0;
                AdvanceLinear();
                if (started)
                {
                    set.End(false);
                }
                set = CurrentLinearSet();
            }
        }

        #endregion
    }
}
