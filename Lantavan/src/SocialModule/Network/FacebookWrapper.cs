/*
 * Wraps the static FacebookSdk calls so that callers see Result values and ISocialUser objects
 * instead of SDK types. Each asynchronous method hands the SDK a lambda that builds the Result
 * once the SDK answers: fetches, posts and requests count as successful when error is null, login
 * uses the SDK's loggedIn flag, and init reads IsInitialized when its callback runs. Lists of
 * users go through ToSocialUsers, and single users through ToSocialUser.
 */
using System;
using System.Collections.Generic;
using Facebook;
using UnityEngine;

namespace SocialModule.Network
{
    /// <summary>
    /// The game's adapter to the Facebook SDK: it turns the SDK's answers into Results and ISocialUsers.
    /// </summary>
    public class FacebookWrapper
    {
        #region Properties

        public bool Initialised
        {
            get { return FacebookSdk.IsInitialized; }
        }

        public bool IsLoggedIn
        {
            get { return FacebookSdk.IsLoggedIn; }
        }

        /// <summary>
        /// The logged-in user, or null.
        /// </summary>
        public ISocialUser User
        {
            // A new SocialUser is built on every read, so two reads give the same data but
            // different objects.
            get { return FacebookSdk.CurrentUser == null ? null : ToSocialUser(FacebookSdk.CurrentUser); }
        }

        #endregion

        #region Methods

        public void Init(Action<Result> callback)
        {
            // Success is read from IsInitialized when the SDK calls back, so a callback that
            // arrives while the SDK is still uninitialised gives a failed Result with no error
            // text.
            FacebookSdk.Init(() => callback(new Result(FacebookSdk.IsInitialized, null)));
        }

        public void Login(Action<Result, ISocialUser> callback)
        {
            // User is read inside the callback, after the SDK has answered; when CurrentUser is
            // null the callback gets a null user.
            FacebookSdk.LogIn((loggedIn, error) => callback(new Result(loggedIn, error), User));
        }

        public void Logout()
        {
            FacebookSdk.LogOut();
        }

        public void RetrieveFriends(Action<Result, List<ISocialUser>> callback)
        {
            // A null user list stays null, so a callback should check the Result before using the
            // list.
            FacebookSdk.GetFriends((users, error) => callback(new Result(error == null, error), ToSocialUsers(users)));
        }

        public void RetrieveInvitableFriends(Action<Result, List<ISocialUser>> callback)
        {
            FacebookSdk.GetInvitableFriends((users, error) => callback(new Result(error == null, error), ToSocialUsers(users)));
        }

        public void RetrieveProfilePicture(string userId, Action<Result, Texture2D> callback)
        {
            FacebookSdk.GetPicture(userId, (texture, error) => callback(new Result(error == null, error), texture));
        }

        public void Post(string userId, string link, string message, Action<Result> callback)
        {
            FacebookSdk.Post(userId, link, message, error => callback(new Result(error == null, error)));
        }

        public void PostPhoto(string userId, byte[] png, string name, string message, Action<Result> callback)
        {
            FacebookSdk.PostPhoto(userId, png, name, message, error => callback(new Result(error == null, error)));
        }

        /// <summary>
        /// Sends one request to all the given users; the bool says whether it was sent.
        /// </summary>
        public void SendRequest(List<string> userIds, string message, string title, Action<Result, bool> callback)
        {
            // The bool repeats the Result's success, since both come from error == null.
            FacebookSdk.SendRequest(userIds, message, title, error => callback(new Result(error == null, error), error == null));
        }

        #endregion

        #region Private Methods

        private static ISocialUser ToSocialUser(FacebookUser user)
        {
            // Only the id, name and link are taken from the SDK user.
            return new SocialUser(user.Id, user.Name, user.Link);
        }

        /// <summary>
        /// Null stays null (a failed fetch).
        /// </summary>
        private static List<ISocialUser> ToSocialUsers(List<FacebookUser> users)
        {
            return users == null ? null : users.ConvertAll(ToSocialUser);
        }

        #endregion
    }
}
