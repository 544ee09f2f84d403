using System;
using System.Collections.Generic;
using LANTAVAN.Server.Core.LocalData;

namespace LANTAVAN.Server
{
    /// <summary>
    /// The current user's game state: booster stock, celebrity toots shown, tutorial and level progress.
    /// Every change is saved.
    /// </summary>
    public static class GameStateAssistant
    {
        #region Properties

        /// <summary>
        /// Resolved on every access, so it always belongs to the current user.
        /// </summary>
        private static GameStateData GameState
        {
            get { return UserAssistant.User.GameState; }
        }

        /// <summary>
        /// The ids of the celebrity toots already shown.
        /// </summary>
        public static List<int> TootsShown
        {
            get { return GameState.TootsShown; }
        }

        /// <summary>
        /// The position of the current set in TutorialData.LinearSets; 0 for a new user. Setting it saves.
        /// </summary>
        public static int LinearTuteIndex
        {
            get { return GameState.LinearTuteIndex; }
            set
            {
                GameState.LinearTuteIndex = value;
                GameState.NewChanges();
            }
        }

        /// <summary>
        /// The best score of each cleared level, by zero-based level.
        /// </summary>
        public static List<int> LevelScores
        {
            get { return GameState.LevelScores; }
        }

        /// <summary>
        /// The best stars of each cleared level, by zero-based level.
        /// </summary>
        public static List<int> LevelStars
        {
            get { return GameState.LevelStars; }
        }

        #endregion

        #region Boosters

        public static int GetBoosterCount(BoosterType type)
        {
            int count;
            return GameState.Boosters.TryGetValue(type.ToString(), out count) ? count : 0;
        }

        /// <summary>
        /// Changes the booster's stock by delta, saves, then calls back.
        /// </summary>
        public static void UpdateVirtualGoods(BoosterType type, int delta, Action callback = null)
        {
            GameState.Boosters[type.ToString()] = GetBoosterCount(type) + delta;
            GameState.NewChanges();

            if (callback != null)
            {
                callback();
            }
        }

        #endregion

        #region Toots

        /// <summary>
        /// Records a celebrity toot as shown and saves.
        /// </summary>
        public static void AddTootShown(int tootId)
        {
            GameState.TootsShown.Add(tootId);
            GameState.NewChanges();
        }

        #endregion

        #region Tutorial

        /// <summary>
        /// True once the set at this position in TutorialData.NonLinearSets has completed.
        /// </summary>
        public static bool IsNonLinTuteComplete(int index)
        {
            return GameState.NonLinTutesComplete.Contains(index);
        }

        /// <summary>
        /// Records the set at this position in TutorialData.NonLinearSets as completed and saves.
        /// </summary>
        public static void SetNonLinTuteComplete(int index)
        {
            if (!IsNonLinTuteComplete(index))
            {
                GameState.NonLinTutesComplete.Add(index);
                GameState.NewChanges();
            }
        }

        #endregion

        #region Levels

        /// <summary>
        /// Records a cleared level, keeping its best score and stars, and saves.
        /// </summary>
        public static void SetLevelProgress(int level, int score, int stars)
        {
            while (GameState.LevelScores.Count <= level)
            {
                GameState.LevelScores.Add(0);
                GameState.LevelStars.Add(0);
            }
            GameState.LevelScores[level] = Math.Max(GameState.LevelScores[level], score);
            GameState.LevelStars[level] = Math.Max(GameState.LevelStars[level], stars);
            GameState.NewChanges();
        }

        #endregion
    }
}
