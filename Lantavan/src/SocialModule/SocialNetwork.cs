using System;
using System.Collections.Generic;
using SocialModule.Network;
using UnityEngine;

namespace SocialModule
{
    /// <summary>
    /// A social network, reached through its wrapper. It remembers the last friend list fetched, so a friend can
    /// be looked up by id.
    /// </summary>
    public class SocialNetwork
    {
        #region Variables and Properties

        private readonly FacebookWrapper _wrapper;
        private List<ISocialUser> _friends = new List<ISocialUser>();

        public bool Initialised
        {
            get { return _wrapper.Initialised; }
        }

        public bool IsLoggedIn
        {
            get { return _wrapper.IsLoggedIn; }
        }

        /// <summary>
        /// The logged-in user, or null.
        /// </summary>
        public ISocialUser User
        {
            get { return _wrapper.User; }
        }

        /// <summary>
        /// The logged-in user's id, or null.
        /// </summary>
        public string UserId
        {
            get { return User == null ? null : User.Id; }
        }

        #endregion

        #region Construction

        public SocialNetwork(FacebookWrapper wrapper)
        {
            _wrapper = wrapper;
        }

        #endregion

        #region Session

        public void Init(Action<Result> callback)
        {
            _wrapper.Init(callback);
        }

        public void Login(Action<Result, ISocialUser> callback)
        {
            _wrapper.Login(callback);
        }

        /// <summary>
        /// Ends the login and forgets the friends.
        /// </summary>
        public void Logout()
        {
            _wrapper.Logout();
            _friends = new List<ISocialUser>();
        }

        #endregion

        #region Friends

        /// <summary>
        /// The friend with this id from the last friend list fetched, or null.
        /// </summary>
        public ISocialUser GetFriend(string id)
        {
            return _friends.Find(friend => friend.Id == id);
        }

        /// <summary>
        /// The friends who play. With useCached, the list already fetched is given again when there is one.
        /// </summary>
        public void RetrieveFriends(Action<Result, List<ISocialUser>> callback, bool useCached)
        {
            if (useCached && _friends.Count > 0)
            {
                callback(new Result(true, null), _friends);
                return;
            }
            _wrapper.RetrieveFriends((result, friends) =>
            {
                if (result.Succeeded)
                {
                    _friends = friends;
                }
                callback(result, friends);
            });
        }

        public void RetrieveInvitableFriends(Action<Result, List<ISocialUser>> callback)
        {
            _wrapper.RetrieveInvitableFriends(callback);
        }

        public void RetrieveProfilePicture(ISocialUser user, Action<Result, Texture2D> callback)
        {
            RetrieveProfilePicture(user.Id, callback);
        }

        public void RetrieveProfilePicture(string userId, Action<Result, Texture2D> callback)
        {
            _wrapper.RetrieveProfilePicture(userId, callback);
        }

        #endregion

        #region Sharing

        public void Post(string userId, string link, string message, Action<Result> callback)
        {
            _wrapper.Post(userId, link, message, callback);
        }

        public void PostPhoto(string userId, byte[] png, string name, string message, Action<Result> callback)
        {
            _wrapper.PostPhoto(userId, png, name, message, callback);
        }

        /// <summary>
        /// Sends a request to one friend; the bool says whether it was sent.
        /// </summary>
        public void SendRequest(string friendId, string message, string title, Action<Result, bool> callback)
        {
            SendRequest(new List<string> { friendId }, message, title, callback);
        }

        /// <summary>
        /// Sends one request to several friends; the bool says whether it was sent.
        /// </summary>
        public void SendRequest(List<string> friendIds, string message, string title, Action<Result, bool> callback)
        {
            _wrapper.SendRequest(friendIds, message, title, callback);
        }

        #endregion
    }
}
