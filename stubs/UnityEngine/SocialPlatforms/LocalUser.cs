// Stand-in for the sign-in service's local player (what Social.localUser hands out): signing in always works.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// The player on this device; the service accepts every sign-in, which lasts for the run.
    /// </summary>
    internal class LocalUser : ILocalUser
    {
        /// <summary>
        /// True once the player has signed in.
        /// </summary>
        public bool authenticated { get; private set; }

        /// <summary>
        /// Signs the player in and answers true.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
