using System;

namespace SocialModule
{
    /// <summary>
    /// The platform game service that keeps the player's achievements. It must be initialised and
    /// logged in before achievements can be shown or reported.
    /// </summary>
    public interface IGameService
    {
        bool IsLoggedIn { get; }

        void Init(Action<Result> callback);

        void Login(Action<Result> callback);

        /// <summary>
        /// Opens the service's achievements screen.
        /// </summary>
        void ShowAchievements();
    }
}
