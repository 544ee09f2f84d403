// Stand-in for UnityEngine.SocialPlatforms.IAchievement: one achievement of the signed-in player.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// An achievement and the player's progress on it (percent, 100 is complete).
    /// </summary>
    public interface IAchievement
    {
        /// <summary>
        /// The achievement's identifier.
        /// </summary>
        string id { get; set; }

        /// <summary>
        /// Progress in percent.
        /// </summary>
        double percentCompleted { get; set; }

        /// <summary>
        /// True once progress has reached 100 percent.
        /// </summary>
        bool completed { get; }

        /// <summary>
        /// Reports this achievement's current progress to the service; the callback tells whether it was recorded.
        /// </summary>
        void ReportProgress(Action<bool> callback);
    }
}
