// Stand-in for the Facebook SDK (sign-in and social graph): the account, its friends and what it posts live in the server stand-in's facebook.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook
{
    /// <summary>
    /// Facebook sign-in and social graph. The service's data is the file facebook.json in the game server's
    /// folder (the "ServerUrl" of the game's Resources/Config.json): the account that logs in ("User"), its
    /// friends who play ("Friends") and those who could be invited ("InvitableFriends"). Posts and requests are
    /// appended to its "Posts" and "Requests". Pictures are blank. Graph calls need a login, and login needs Init.
    /// </summary>
    public static class FacebookSdk
    {
        #region Variables and Properties

        private const string _FILE_NAME = "facebook.json";
        private const string _NOT_LOGGED_IN = "Not logged in";

        /// <summary>
        /// True once Init has run.
        /// </summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// The logged-in account, or null.
        /// </summary>
        public static FacebookUser CurrentUser { get; private set; }

        /// <summary>
        /// True while an account is logged in.
        /// </summary>
        public static bool IsLoggedIn
        {
            get { return CurrentUser != null; }
        }

        #endregion

        #region Session

        /// <summary>
        /// Starts the SDK and calls back when it is ready.
        /// </summary>
        public static void Init(Action onDone)
        {
            IsInitialized = true;
            onDone();
        }

        /// <summary>
        /// Logs in the account in the file; calls back with whether it worked and, if not, why.
        /// </summary>
        public static void LogIn(Action<bool, string> onDone)
        {
            if (!IsInitialized)
            {
                onDone(false, "Not initialised");
                return;
            }
            CurrentUser = ToUser(Read()["User"]);
            onDone(true, null);
        }

        /// <summary>
        /// Ends the login.
        /// </summary>
        public static void LogOut()
        {
            CurrentUser = null;
        }

        #endregion

        #region Graph

        /// <summary>
        /// The account's friends who play; calls back with the list, or null and why not.
        /// </summary>
        public static void GetFriends(Action<List<FacebookUser>, string> onDone)
        {
            GetUsers("Friends", onDone);
        }

        /// <summary>
        /// The account's friends who could be invited; calls back with the list, or null and why not.
        /// </summary>
        public static void GetInvitableFriends(Action<List<FacebookUser>, string> onDone)
        {
            GetUsers("InvitableFriends", onDone);
        }

        /// <summary>
        /// An account's profile picture (blank); calls back with it, or null and why not.
        /// </summary>
        public static void GetPicture(string userId, Action<Texture2D, string> onDone)
        {
            if (!IsLoggedIn)
            {
                onDone(null, _NOT_LOGGED_IN);
                return;
            }
            onDone(new Texture2D(), null);
        }

        /// <summary>
        /// Posts a link with a message to an account's feed; calls back with null, or why it failed.
        /// </summary>
        public static void Post(string userId, string link, string message, Action<string> onDone)
        {
            Append("Posts", new JsonObject { ["UserId"] = userId, ["Link"] = link, ["Message"] = message }, onDone);
        }

        /// <summary>
        /// Posts a PNG photo with a message to an account's feed (the file records its name and size); calls back
        /// with null, or why it failed.
        /// </summary>
        public static void PostPhoto(string userId, byte[] png, string name, string message, Action<string> onDone)
        {
            Append("Posts", new JsonObject { ["UserId"] = userId, ["Photo"] = name, ["Bytes"] = png.Length, ["Message"] = message }, onDone);
        }

        /// <summary>
        /// Sends a request to the given accounts; calls back with null, or why it failed.
        /// </summary>
        public static void SendRequest(List<string> to, string message, string title, Action<string> onDone)
        {
            JsonArray ids = new JsonArray();
            foreach (string id in to)
            {
                ids.Add(id);
            }
            Append("Requests", new JsonObject { ["From"] = CurrentUser == null ? null : CurrentUser.Id, ["To"] = ids, ["Title"] = title, ["Message"] = message }, onDone);
        }

        #endregion

        #region Private Methods

        private static void GetUsers(string key, Action<List<FacebookUser>, string> onDone)
        {
            if (!IsLoggedIn)
            {
                onDone(null, _NOT_LOGGED_IN);
                return;
            }
            List<FacebookUser> users = new List<FacebookUser>();
            foreach (JsonNode node in Read()[key].AsArray())
            {
                users.Add(ToUser(node));
            }
            onDone(users, null);
        }

        private static void Append(string key, JsonObject entry, Action<string> onDone)
        {
            if (!IsLoggedIn)
            {
                onDone(_NOT_LOGGED_IN);
                return;
            }
            JsonObject root = Read();
            root[key].AsArray().Add(entry);
            File.WriteAllText(FilePath(), root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            onDone(null);
        }

        private static FacebookUser ToUser(JsonNode node)
        {
            return new FacebookUser((string)node["Id"], (string)node["Name"], (string)node["Link"]);
        }

        private static JsonObject Read()
        {
            return JsonNode.Parse(File.ReadAllText(FilePath())).AsObject();
        }

        /// <summary>
        /// facebook.json in the game server's folder; a relative server URL is taken from the game's data folder.
        /// </summary>
        private static string FilePath()
        {
            string serverUrl = (string)JsonNode.Parse(Resources.Load<TextAsset>("Config").text)["ServerUrl"];
            if (serverUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                serverUrl = Uri.UnescapeDataString(serverUrl.Substring("file://".Length));
            }
            return Path.Combine(Application.dataPath, serverUrl + _FILE_NAME);
        }

        #endregion
    }
}
