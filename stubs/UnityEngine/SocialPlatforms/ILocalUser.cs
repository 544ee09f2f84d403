// Stand-in for UnityEngine.SocialPlatforms.ILocalUser: the player on this device and their sign-in to the service.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// The player on this device.
    /// </summary>
    public interface ILocalUser
    {
        /// <summary>
        /// True once the player has signed in.
        /// </summary>
        bool authenticated { get; }

        /// <summary>
        /// Signs the player in; the callback tells whether it worked.
        /// </summary>
        void Authenticate(Action<bool> callback);
    }
}
