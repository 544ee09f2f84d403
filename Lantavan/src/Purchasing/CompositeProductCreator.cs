using System.Collections.Generic;
using LANTAVAN.Server.Core.LocalData;

namespace Purchasing
{
    /// <summary>
    /// Makes the deals from the ids in Contents, which must name products made before them.
    /// Duration counts hours; Expiration holds the show-after-sale list.
    /// </summary>
    public class CompositeProductCreator : IProductCreator<CompositeProductInfo>
    {
        public Product Create(CompositeProductInfo info, Dictionary<string, Product> products)
        {
            var contents = new List<Product>();
            if (info.Contents != null)
            {
                for (int i = 0; i < info.Contents.Count; i++)
                    contents.Add(products[info.Contents[i]]);
            }
            return new GroupedProduct(info.ProductId, info.Name, contents, ProductSorter.ParsePrices(info.Prices), info.Duration, info.Expiration);
        }
    }
}
