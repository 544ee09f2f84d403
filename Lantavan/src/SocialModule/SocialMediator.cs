using System;
using SocialModule.Network;

namespace SocialModule
{
    /// <summary>
    /// The game's way into its social services: the Facebook network (friends, requests) and the
    /// platform game service (achievements).
    /// </summary>
    public static class SocialMediator
    {
        #region Properties

        /// <summary>
        /// The social network the player logs in to.
        /// </summary>
        public static SocialNetwork Facebook { get; private set; }

        /// <summary>
        /// The platform game service used for achievements.
        /// </summary>
        public static IGameService GameService { get; private set; }

        #endregion

        #region Construction

        static SocialMediator()
        {
            Facebook = new SocialNetwork(new FacebookWrapper());
            GameService = new PlatformGameService();
        }

        #endregion

        #region Methods

        /// <summary>
        /// True while the Facebook login is active; otherwise friends are bots.
        /// </summary>
        public static bool LoggedInToFb()
        {
            return Facebook.IsLoggedIn;
        }

        /// <summary>
        /// Initialises the Facebook network, then logs in to it, and calls back in every case.
        /// </summary>
        public static void Login(Action<Result> callback)
        {
            Facebook.Init(result =>
            {
                if (!result.Succeeded)
                {
                    callback(result);
                    return;
                }
                Facebook.Login((loginResult, user) => callback(loginResult));
            });
        }

        /// <summary>
        /// Logs out of Facebook; this always succeeds.
        /// </summary>
        public static void Logout(Action<Result> callback)
        {
            Facebook.Logout();
            callback(new Result(true, null));
        }

        #endregion
    }
}
