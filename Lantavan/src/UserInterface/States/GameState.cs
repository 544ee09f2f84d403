using UserInterface.System;

namespace UserInterface.States
{
    /// <summary>
    /// The match state. Its UI's GameControl loads the level and starts the session.
    /// </summary>
    public class GameState : UiState
    {
        /// <summary>
        /// The zero-based level this state was created for.
        /// </summary>
        public int LevelIndex { get; private set; }

        public GameState(int levelIndex)
        {
            LevelIndex = levelIndex;
        }

        protected override string UiToLoad
        {
            get { return "Ui_Game"; }
        }
    }
}
