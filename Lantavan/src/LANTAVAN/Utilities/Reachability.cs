using System;
using System.IO;
using System.Net.NetworkInformation;
using UnityEngine;
using LANTAVAN.Server;
using UserInterface.System;

namespace LANTAVAN.Utilities
{
    /// <summary>
    /// Whether the game's server can be reached.
    /// </summary>
    public static class Reachability
    {
        #region Methods

        /// <summary>
        /// True when the server in the settings can be reached: a web server needs a network, a server
        /// folder must exist. With notifyPlayer the player is told when it cannot be reached.
        /// </summary>
        public static bool IsReachable(bool notifyPlayer)
        {
            string server = ConfigAssistant.ServerUrl;
            bool reachable = server.StartsWith("http", StringComparison.OrdinalIgnoreCase)
                ? NetworkInterface.GetIsNetworkAvailable()
                : Directory.Exists(Path.Combine(Application.dataPath, server));

            if (!reachable && notifyPlayer)
            {
                PopupMachine.Spawn(new GenericPopup("noConnectionTitle", "noConnectionBody").AddButton("noConnectionButton", ButtonStyle.Confirm, null), false);
            }
            return reachable;
        }

        #endregion
    }
}
