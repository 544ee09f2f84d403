using LitJson;
using UnityEngine;

namespace LANTAVAN.Server
{
    /// <summary>
    /// The game's settings, read from Resources/Config.json: where the server and the bundle files are,
    /// the store page, the feature flags and the ads publisher id.
    /// </summary>
    public static class ConfigAssistant
    {
        #region Variables

        private const string _CONFIG_RESOURCE = "Config";

        /// <summary>
        /// The base of the server's class URLs ("&lt;ServerUrl&gt;&lt;Class&gt;.json"); a relative path is
        /// read from under Application.dataPath.
        /// </summary>
        public static string ServerUrl;

        /// <summary>
        /// The base of the asset bundle URLs ("&lt;FileServerPrefix&gt;/&lt;platform&gt;/&lt;bundle&gt;.unity3d").
        /// </summary>
        public static string FileServerPrefix;

        /// <summary>
        /// The game's page in the app store, for the "rate us" link.
        /// </summary>
        public static string StoreUrl;

        /// <summary>
        /// When on, the leaderboard offers to invite friends.
        /// </summary>
        public static bool UseFacebookInvite;

        /// <summary>
        /// How many chapters can be played.
        /// </summary>
        public static int ChapterInfoCount;

        /// <summary>
        /// The publisher's id that the ads SDK is started with.
        /// </summary>
        public static string HeyzapPublisherId;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the settings file.
        /// </summary>
        public static void Load()
        {
            JsonData config = JsonMapper.ToObject(Resources.Load<TextAsset>(_CONFIG_RESOURCE).text);
            ServerUrl = (string)config["ServerUrl"];
            FileServerPrefix = (string)config["FileServerPrefix"];
            StoreUrl = (string)config["StoreUrl"];
            UseFacebookInvite = (bool)config["UseFacebookInvite"];
            ChapterInfoCount = (int)config["ChapterInfoCount"];
            HeyzapPublisherId = (string)config["HeyzapPublisherId"];
        }

        #endregion
    }
}
