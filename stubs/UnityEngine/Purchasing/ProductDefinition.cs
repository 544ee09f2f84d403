// Stand-in for UnityEngine.Purchasing.ProductDefinition: a product's store id and type.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// What the game configured for a product.
    /// </summary>
    public class ProductDefinition
    {
        /// <summary>
        /// The store id.
        /// </summary>
        public string id { get; private set; }

        /// <summary>
        /// How it is bought.
        /// </summary>
        public ProductType type { get; private set; }

        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }
}
