// Stand-in for the sign-in service's achievement object (what Social.CreateAchievement and LoadAchievements hand out).
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// A plain achievement record; reporting it goes through <see cref="Social.ReportProgress"/>.
    /// </summary>
    internal class Achievement : IAchievement
    {
        /// <summary>
        /// The achievement's identifier.
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// Progress in percent.
        /// </summary>
        public double percentCompleted { get; set; }

        /// <summary>
        /// True once progress has reached 100 percent.
        /// </summary>
        public bool completed
        {
            get { return percentCompleted >= 100.0; }
        }

        /// <summary>
        /// Records the current progress with the service.
        /// </summary>
        public void ReportProgress(Action<bool> callback)
        {
            Social.ReportProgress(id, percentCompleted, callback);
        }
    }
}
