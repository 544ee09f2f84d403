using System;
using System.Collections.Generic;

namespace LANTAVAN.Server.Core.LocalData
{
    /// <summary>
    /// The local copy of a product's data, common to all products: id, store ids, name, prices
    /// ("Currency:amount") and the stores it is listed in. The product creators turn it into products.
    /// </summary>
    [Serializable]
    public class ProductInfo
    {
        #region Properties

        public string ProductId { get; set; }
        public List<string> StoreIds { get; set; }
        public string Name { get; set; }
        public List<string> Prices { get; set; }
        public List<string> Stores { get; set; }

        #endregion

        #region Construction

        public ProductInfo()
        {
        }

        /// <summary>
        /// The lists are stored as given.
        /// </summary>
        public ProductInfo(string productId, List<string> storeIds, string name, List<string> prices, List<string> stores)
        {
            ProductId = productId;
            StoreIds = storeIds;
            Name = name;
            Prices = prices;
            Stores = stores;
        }

        /// <summary>
        /// Copies the server's data; its lists are copied, and null becomes an empty list.
        /// </summary>
        public ProductInfo(ServerData.ProductInfo serverInfo)
            : this(serverInfo.ProductId, Copy(serverInfo.StoreIds), serverInfo.Name, Copy(serverInfo.Prices), Copy(serverInfo.Stores))
        {
        }

        #endregion

        #region Methods

        private static List<string> Copy(List<string> list)
        {
            return list != null ? new List<string>(list) : new List<string>();
        }

        #endregion
    }
}
