using System;
using LANTAVAN.Server.Core.LocalData;

namespace LANTAVAN.Server
{
    /// <summary>
    /// The player's account on the game's server.
    /// </summary>
    public static class ServerAssistant
    {
        #region Variables

        /// <summary>
        /// True while the sign-up check runs.
        /// </summary>
        public static bool isRegistering;

        #endregion

        #region Methods

        /// <summary>
        /// Asks the server for its registered users and calls back with the answer.
        /// </summary>
        public static void CheckForSignUp(Action<FetchResult<User>> callback)
        {
            isRegistering = true;
            ApiAssistant.FetchServerObjects<User>("User", "Username", string.Empty, result =>
            {
                isRegistering = false;
                callback(result);
            }, 10, 1000, string.Empty);
        }

        #endregion
    }
}
