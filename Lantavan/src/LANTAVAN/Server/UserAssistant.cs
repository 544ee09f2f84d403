using System;
using System.Collections.Generic;
using LANTAVAN.Server.Core.LocalData;
using LANTAVAN.Utilities;

namespace LANTAVAN.Server
{
    /// <summary>
    /// Holds the current user, loads it at start and saves it whenever its data changes.
    /// </summary>
    public static class UserAssistant
    {
        #region Variables and Properties

        private const string _FILE_NAME = "User";
        private const int _INITIAL_RESTAURANT_SIZE = 3;

        /// <summary>
        /// The current user; null until Load has run.
        /// </summary>
        public static User User { get; private set; }

        /// <summary>
        /// Fires when the current user is replaced, so dependants rebuild.
        /// </summary>
        public static event Action UserUpdatedEvent;

        #endregion

        #region Methods

        /// <summary>
        /// Loads the saved user. On the first run a new user is made and saved.
        /// </summary>
        public static void Load()
        {
            if (FileIO.FileExists(_FILE_NAME))
            {
                User = FileIO.Deserialize<User>(FileIO.ReadFromDisk<string>(_FILE_NAME));
            }
            else
            {
                User = NewUser();
                Save();
            }

            if (UserUpdatedEvent != null)
            {
                UserUpdatedEvent();
            }
        }

        /// <summary>
        /// Writes the current user to disk.
        /// </summary>
        public static void Save()
        {
            FileIO.WriteToDisk(FileIO.SerializeToString(User), _FILE_NAME);
        }

        /// <summary>
        /// A user with no currency and the initial restaurant, whose starter items are owned.
        /// </summary>
        private static User NewUser()
        {
            User user = new User("Player" + Guid.NewGuid().ToString("N").Substring(0, 6));
            user.Wallet.DurablePurchases.UnionWith(Constants.INITIAL_RESTAURANT_CONFIGURATION);
            user.GameState.RestaurantData.Configuration = new List<string>(Constants.INITIAL_RESTAURANT_CONFIGURATION);
            user.GameState.RestaurantData.Size = _INITIAL_RESTAURANT_SIZE;
            return user;
        }

        #endregion
    }
}
