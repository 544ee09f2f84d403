using System.Collections.Generic;

namespace LANTAVAN.Server.Core.LocalData
{
    /// <summary>
    /// The player's game state (saved user data): restaurant, boosters, toots shown, tutorial and level
    /// progress. GameStateAssistant reads and changes it.
    /// </summary>
    public class GameStateData
    {
        #region Properties

        public GameState.Restaurant RestaurantData { get; private set; }

        /// <summary>
        /// The stock of each booster, by BoosterType name.
        /// </summary>
        public Dictionary<string, int> Boosters { get; private set; }

        /// <summary>
        /// The ids of the celebrity toots already shown.
        /// </summary>
        public List<int> TootsShown { get; private set; }

        /// <summary>
        /// The position of the current set in TutorialData.LinearSets.
        /// </summary>
        public int LinearTuteIndex { get; set; }

        /// <summary>
        /// The positions in TutorialData.NonLinearSets of the sets that have completed.
        /// </summary>
        public List<int> NonLinTutesComplete { get; private set; }

        /// <summary>
        /// The best score of each cleared level, by zero-based level.
        /// </summary>
        public List<int> LevelScores { get; private set; }

        /// <summary>
        /// The best stars of each cleared level, by zero-based level.
        /// </summary>
        public List<int> LevelStars { get; private set; }

        #endregion

        #region Construction

        public GameStateData()
        {
            RestaurantData = new GameState.Restaurant();
            Boosters = new Dictionary<string, int>();
            TootsShown = new List<int>();
            NonLinTutesComplete = new List<int>();
            LevelScores = new List<int>();
            LevelStars = new List<int>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Marks the game state as changed: the user is saved.
        /// </summary>
        public void NewChanges()
        {
            UserAssistant.Save();
        }

        #endregion
    }
}
