using System.Collections.Generic;
using LANTAVAN.Server;

namespace Mediators
{
    /// <summary>
    /// The player's level progress: best score and stars per level, kept by GameStateAssistant with the user.
    /// </summary>
    public static class ProgressionMediator
    {
        /// <summary>
        /// A region is the same 30-level unit as a chapter.
        /// </summary>
        private const int _LEVELS_PER_REGION = 30;

        private static List<int> Scores
        {
            get { return GameStateAssistant.LevelScores; }
        }

        private static List<int> Stars
        {
            get { return GameStateAssistant.LevelStars; }
        }

        /// <summary>
        /// The number of levels cleared at least once.
        /// </summary>
        public static int GetCompletedLevels()
        {
            int completed = 0;
            for (int i = 0; i < Stars.Count; i++)
            {
                if (Stars[i] > 0) { completed++; }
            }
            return completed;
        }

        public static int GetCompletedRegions()
        {
            return GetCompletedLevels() / _LEVELS_PER_REGION;
        }

        /// <summary>
        /// The player's best score on that level; 0 when it was never cleared.
        /// </summary>
        public static int GetLevelScore(int level)
        {
            return (level < Scores.Count) ? Scores[level] : 0;
        }

        /// <summary>
        /// The most stars earned on that level; 0 when it was never cleared.
        /// </summary>
        public static int GetLevelStars(int level)
        {
            return (level < Stars.Count) ? Stars[level] : 0;
        }

        /// <summary>
        /// Records a cleared level; the best score and stars are kept and saved with the user.
        /// </summary>
        public static void CompleteLevel(int level, int score, int stars)
        {
            int before = GetCompletedLevels();
            GameStateAssistant.SetLevelProgress(level, score, stars);

            // The first clear of a chapter's last level ends the chapter: its reward is applied.
            if (GetCompletedLevels() > before && GetCompletedLevels() % _LEVELS_PER_REGION == 0)
            {
                ChapterMediator.ChapterComplete();
            }
        }
    }
}
