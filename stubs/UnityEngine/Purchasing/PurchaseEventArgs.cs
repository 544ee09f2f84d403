// Stand-in for UnityEngine.Purchasing.PurchaseEventArgs: the details of a paid purchase.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// A paid purchase.
    /// </summary>
    public class PurchaseEventArgs
    {
        /// <summary>
        /// The product bought, with its receipt.
        /// </summary>
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
