using System.Collections.Generic;

namespace LANTAVAN.Server.Core.ServerData
{
    /// <summary>
    /// A product made of other products (a deal) as the server keeps it.
    /// </summary>
    public class CompositeProductInfo : ProductInfo
    {
        /// <summary>
        /// The ids of the products it holds; may be null.
        /// </summary>
        public List<string> Contents { get; set; }

        public int Duration { get; set; }

        /// <summary>
        /// The show-after-sale list; may be null.
        /// </summary>
        public List<string> Expiration { get; set; }
    }
}
