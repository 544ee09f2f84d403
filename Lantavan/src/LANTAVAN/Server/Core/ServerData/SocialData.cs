using System.Collections.Generic;

namespace LANTAVAN.Server.Core.ServerData
{
    /// <summary>
    /// A player's shared progress as the server's "SocialData" class keeps it: whose it is, their stars and best
    /// score per level, and their restaurant.
    /// </summary>
    public class SocialData
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public List<int> Stars { get; set; }

        public List<int> Scores { get; set; }

        public LANTAVAN.Server.Core.LocalData.GameState.Restaurant Restaurant { get; set; }
    }
}
