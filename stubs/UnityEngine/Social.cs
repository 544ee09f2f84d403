// Stand-in for UnityEngine.Social: the platform sign-in service's achievements, kept in memory for the run.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// The signed-in player's achievements. Reported progress is recorded in memory for the run and every report
    /// succeeds; loading hands out fresh copies of what has been recorded.
    /// </summary>
    public static class Social
    {
        private static readonly Dictionary<string, double> _progress = new Dictionary<string, double>();
        private static readonly ILocalUser _localUser = new LocalUser();

        /// <summary>
        /// The player on this device, signed in or not.
        /// </summary>
        public static ILocalUser localUser
        {
            get { return _localUser; }
        }

        /// <summary>
        /// Shows the achievements screen: one line per recorded achievement with its progress.
        /// </summary>
        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + _progress.Count);
            foreach (KeyValuePair<string, double> pair in _progress)
            {
                Debug.Log("Achievement " + pair.Key + " " + pair.Value + "%");
            }
        }

        /// <summary>
        /// Calls back with the player's recorded achievements (new objects on every load).
        /// </summary>
        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            List<IAchievement> achievements = new List<IAchievement>();
            foreach (KeyValuePair<string, double> pair in _progress)
            {
                achievements.Add(new Achievement { id = pair.Key, percentCompleted = pair.Value });
            }
            callback(achievements.ToArray());
        }

        /// <summary>
        /// Records the progress of the achievement and answers true.
        /// </summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            _progress[achievementID] = progress;
            if (callback != null)
            {
                callback(true);
            }
        }

        /// <summary>
        /// A new, unrecorded achievement to fill in and report.
        /// </summary>
        public static IAchievement CreateAchievement()
        {
            return new Achievement();
        }
    }
}
