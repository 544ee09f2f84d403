using System;
using System.Collections.Generic;

namespace LANTAVAN.Server.Core.ServerData
{
    /// <summary>
    /// An asset bundle as the server's "AssetMetaData" class keeps it.
    /// </summary>
    public class AssetMetaData
    {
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
    }
}
