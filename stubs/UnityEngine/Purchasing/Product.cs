// Stand-in for UnityEngine.Purchasing.Product: a product of the billing service.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// A configured product; <see cref="receipt"/> is set once it has been paid.
    /// </summary>
    public class Product
    {
        /// <summary>
        /// True: every configured product can be offered.
        /// </summary>
        public bool availableToPurchase { get; private set; }

        /// <summary>
        /// The configured id and type.
        /// </summary>
        public ProductDefinition definition { get; private set; }

        /// <summary>
        /// The store's price details.
        /// </summary>
        public ProductMetadata metadata { get; private set; }

        /// <summary>
        /// The receipt of the last payment, or null.
        /// </summary>
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
            availableToPurchase = true;
        }
    }
}
