using System;
using System.Collections.Generic;
using LANTAVAN.Server;
using LANTAVAN.Server.Core.LocalData;

namespace Purchasing
{
    /// <summary>
    /// Makes the consumables by store group: "Diamond" packs, "Lives" products and the booster
    /// packs of the "&lt;Booster&gt;B" groups. The number at the end of the id is the pack size
    /// (hours for unlimited lives).
    /// </summary>
    public class ConsumableProductCreator : IProductCreator<ConsumableProductInfo>
    {
        public Product Create(ConsumableProductInfo info, Dictionary<string, Product> products)
        {
            Dictionary<Currency, int> prices = ProductSorter.ParsePrices(info.Prices);
            int amount = ProductSorter.NumberIn(info.ProductId);
            List<string> stores = info.Stores ?? new List<string>();

            if (stores.Contains("Diamond"))
                return new PremiumCurrencyProduct(info.ProductId, info.Name, prices, amount);
            if (stores.Contains("Lives"))
                return new LifeProduct(info.ProductId, info.Name, prices, amount);

            for (int i = 0; i < stores.Count; i++)
            {
                BoosterType booster;
                if (stores[i].EndsWith("B") && Enum.TryParse(stores[i].Substring(0, stores[i].Length - 1), out booster))
                    return new BoosterProduct(info.ProductId, info.Name, prices, booster, amount);
            }
            return null;
        }
    }
}
