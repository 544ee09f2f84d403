/*
 * Builds a DurableProduct from its info: id and name, prices through ProductSorter.ParsePrices,
 * and unlock conditions parsed into a map from condition to value.
 */
using System;
using System.Collections.Generic;
using LANTAVAN.Server.Core.LocalData;

namespace Purchasing
{
    /// <summary>
    /// Makes the durable products. Unlock conditions read "Condition" or "Condition:value".
    /// </summary>
    public class DurableProductCreator : IProductCreator<DurableProductInfo>
    {
        public Product Create(DurableProductInfo info, Dictionary<string, Product> products)
        {
            var conditions = new Dictionary<UnlockableProduct.UnlockCondition, int>();
            if (info.UnlockConditions != null)
            {
                for (int i = 0; i < info.UnlockConditions.Count; i++)
                {
                    // "Condition:5" gives that condition with 5 and a bare "Condition" gives 0; an
                    // unknown or wrongly cased name makes Enum.Parse throw, a non-number after the
                    // colon makes int.Parse throw, and a repeated condition keeps its last value.
                    string[] parts = info.UnlockConditions[i].Split(':');
                    var condition = (UnlockableProduct.UnlockCondition)Enum.Parse(typeof(UnlockableProduct.UnlockCondition), parts[0]);
                    conditions[condition] = parts.Length > 1 ? int.Parse(parts[1]) : 0;
                }
            }
            return new DurableProduct(info.ProductId, info.Name, ProductSorter.ParsePrices(info.Prices), conditions);
        }
    }
}
