using System;
using System.Collections.Generic;

namespace LANTAVAN.Server.Core.LocalData
{
    /// <summary>
    /// The local record of one asset bundle, saved in the download queue.
    /// </summary>
    public class AssetMetaData
    {
        #region Properties

        public string Name { get; set; }

        /// <summary>
        /// What changed, shown while it downloads.
        /// </summary>
        public string Description { get; set; }

        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// The names of the bundles it needs.
        /// </summary>
        public List<string> Dependencies { get; set; }

        /// <summary>
        /// Each entry is "platform[:minimum build]".
        /// </summary>
        public List<string> Platforms { get; set; }

        #endregion

        #region Construction

        public AssetMetaData()
        {
            Dependencies = new List<string>();
            Platforms = new List<string>();
        }

        /// <summary>
        /// Copies the server's record; its lists are copied, and null becomes an empty list.
        /// </summary>
        public AssetMetaData(ServerData.AssetMetaData server)
        {
            Name = server.Name;
            Description = server.Description;
            UpdatedAt = server.UpdatedAt;
            Dependencies = server.Dependencies != null ? new List<string>(server.Dependencies) : new List<string>();
            Platforms = server.Platforms != null ? new List<string>(server.Platforms) : new List<string>();
        }

        #endregion
    }
}
