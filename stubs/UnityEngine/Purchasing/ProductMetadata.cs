// Stand-in for UnityEngine.Purchasing.ProductMetadata: the store's price details for a product.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Price details from the store. No store is reached, so no price is known: both strings are empty.
    /// </summary>
    public class ProductMetadata
    {
        /// <summary>
        /// The price's currency code.
        /// </summary>
        public string isoCurrencyCode { get; private set; }

        /// <summary>
        /// The price as the store shows it.
        /// </summary>
        public string localizedPriceString { get; private set; }

        internal ProductMetadata()
        {
            isoCurrencyCode = string.Empty;
            localizedPriceString = string.Empty;
        }
    }
}
