using UserInterface.System;

namespace UserInterface.States
{
    /// <summary>
    /// The home (map) screen.
    /// </summary>
    public class LandingState : UiState
    {
        /// <summary>
        /// The level just played, or -1 when the screen is not entered from a level.
        /// </summary>
        public int FromLevel { get; private set; }

        public LandingState(int levelIndex = -1)
        {
            FromLevel = levelIndex;
        }

        protected override string UiToLoad
        {
            get { return "Ui_Landing"; }
        }
    }
}
