using System.Collections.Generic;

namespace Purchasing
{
    /// <summary>
    /// Turns one product info into a product. ProductSorter makes its billing definition.
    /// </summary>
    public interface IProductCreator<TInfo>
    {
        /// <summary>
        /// products holds the ones made so far, keyed by id, for creators that bundle other products.
        /// </summary>
        Product Create(TInfo info, Dictionary<string, Product> products);
    }
}
