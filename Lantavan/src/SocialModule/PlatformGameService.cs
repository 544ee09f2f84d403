using System;
using UnityEngine;

namespace SocialModule
{
    /// <summary>
    /// The game service over the engine's Social API: signing in is the local user's authentication,
    /// and the achievements screen is the platform's own.
    /// </summary>
    public class PlatformGameService : IGameService
    {
        #region Properties

        public bool IsLoggedIn
        {
            get { return Social.localUser.authenticated; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The engine's Social API needs no setup, so this succeeds at once.
        /// </summary>
        public void Init(Action<Result> callback)
        {
            callback(new Result(true, null));
        }

        public void Login(Action<Result> callback)
        {
            Social.localUser.Authenticate(success =>
            {
                callback(new Result(success, success ? null : "Sign-in failed"));
            });
        }

        public void ShowAchievements()
        {
            Social.ShowAchievementsUI();
        }

        #endregion
    }
}
