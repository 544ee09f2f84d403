// Stand-in for UnityEngine.Purchasing.ProductCollection: the store's products.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The configured products, in the order they were added.
    /// </summary>
    public class ProductCollection
    {
        private readonly List<Product> _products;

        /// <summary>
        /// Every product.
        /// </summary>
        public Product[] all
        {
            get { return _products.ToArray(); }
        }

        internal ProductCollection(List<Product> products)
        {
            _products = products;
        }

        /// <summary>
        /// The product with this store id, or null.
        /// </summary>
        public Product WithID(string id)
        {
            return _products.Find(p => p.definition.id == id);
        }
    }
}
