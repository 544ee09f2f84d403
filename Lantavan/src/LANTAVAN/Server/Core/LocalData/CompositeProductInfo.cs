/*
 * Holds product data for a bundle-style product, adding a contents list, a duration and an
 * Expiration list to the base ProductInfo, built either from explicit values or from the server's
 * composite product record.
 */
using System.Collections.Generic;
using ServerData = LANTAVAN.Server.Core.ServerData;

namespace LANTAVAN.Server.Core.LocalData
{
    public class CompositeProductInfo : ProductInfo
    {
        public CompositeProductInfo()
        {
        }

        /// <summary>
        /// The showAfterSale argument is stored as Expiration, and the lists are kept as passed,
        /// including null.
        /// </summary>
        public CompositeProductInfo(string productId, string name, List<string> prices, List<string> stores, List<string> contents,
            int duration, List<string> showAfterSale, List<string> storeIds = null)
            : base(productId, storeIds, name, prices, stores)
        {
            Contents = contents;
            Duration = duration;
            Expiration = showAfterSale;
        }

        /// <summary>
        /// Copies the server lists into new lists and replaces null with empty ones, so later edits
        /// here do not change the server object.
        /// </summary>
        public CompositeProductInfo(ServerData.CompositeProductInfo serverInfo)
            : base(serverInfo)
        {
            Contents = serverInfo.Contents != null
                ? new List<string>(serverInfo.Contents)
                : new List<string>();
            Duration = serverInfo.Duration;
            Expiration = serverInfo.Expiration != null
                ? new List<string>(serverInfo.Expiration)
                : new List<string>();
        }

        public List<string> Contents { get; set; }
        public int Duration { get; set; }
        public List<string> Expiration { get; set; }
    }
}
