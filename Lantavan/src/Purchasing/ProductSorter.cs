using System;
using System.Collections.Generic;
using LANTAVAN.Server.Core.LocalData;

namespace Purchasing
{
    /// <summary>
    /// Builds the products from the product infos, keeps them by id and by store group (an info's
    /// Stores, e.g. "Diamond", "FireworkB", "PublicDeal1", "Theme") and makes a billing definition
    /// for each product sold for real money.
    /// </summary>
    public class ProductSorter
    {
        private readonly Dictionary<string, List<Product>> _groups = new Dictionary<string, List<Product>>();

        public ProductSorter()
        {
            AllProducts = new Dictionary<string, Product>();
            Definitions = new List<ProductDefinition>();
        }

        public Dictionary<string, Product> AllProducts { get; private set; }
        public List<ProductDefinition> Definitions { get; private set; }

        /// <summary>
        /// A product with a Fiat price is sold under the info's first store id, or its own id when
        /// the info has none.
        /// </summary>
        public void CreateProducts<TInfo>(List<TInfo> infos, IProductCreator<TInfo> creator) where TInfo : ProductInfo
        {
            for (int i = 0; i < infos.Count; i++)
            {
                TInfo info = infos[i];
                Product product = creator.Create(info, AllProducts);
                AllProducts[product.Id] = product;

                if (info.Stores != null)
                {
                    for (int s = 0; s < info.Stores.Count; s++)
                    {
                        if (!_groups.ContainsKey(info.Stores[s]))
                            _groups.Add(info.Stores[s], new List<Product>());
                        _groups[info.Stores[s]].Add(product);
                    }
                }

                if (product.IsPurchasable(Currency.Fiat))
                {
                    product.StoreId = info.StoreIds != null && info.StoreIds.Count > 0 ? info.StoreIds[0] : product.Id;
                    Definitions.Add(new ProductDefinition(product.Id, product.StoreId, product.IsConsumable));
                }
            }
        }

        /// <summary>
        /// The products of a group that are a T; an unknown group gives an empty list.
        /// </summary>
        public List<T> GetProductsList<T>(string group, SortMode mode) where T : Product
        {
            var list = new List<T>();
            List<Product> products;
            if (_groups.TryGetValue(group, out products))
            {
                for (int i = 0; i < products.Count; i++)
                {
                    T product = products[i] as T;
                    if (product != null)
                        list.Add(product);
                }
            }
            if (mode == SortMode.Numerical)
                list.Sort((a, b) => NumberIn(a.Id).CompareTo(NumberIn(b.Id)));
            return list;
        }

        # region Info parsing

        /// <summary>
        /// The number after the id's last dot: "hb.diamond.100" gives 100, "hb.lives.refill" gives 0.
        /// </summary>
        public static int NumberIn(string id)
        {
            int number;
            int.TryParse(id.Substring(id.LastIndexOf('.') + 1), out number);
            return number;
        }

        /// <summary>
        /// Reads price strings of the form "Currency:amount", e.g. "Premium:12".
        /// </summary>
        public static Dictionary<Currency, int> ParsePrices(List<string> prices)
        {
            var result = new Dictionary<Currency, int>();
            if (prices == null)
                return result;
            for (int i = 0; i < prices.Count; i++)
            {
                string[] parts = prices[i].Split(':');
                result[(Currency)Enum.Parse(typeof(Currency), parts[0])] = int.Parse(parts[1]);
            }
            return result;
        }

        #endregion
    }
}
