using System.Collections.Generic;

namespace LANTAVAN.Server.Core.ServerData
{
    /// <summary>
    /// A durable product as the server keeps it.
    /// </summary>
    public class DurableProductInfo : ProductInfo
    {
        /// <summary>
        /// May be null.
        /// </summary>
        public List<string> UnlockConditions { get; set; }
    }
}
