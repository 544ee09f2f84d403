// Stand-in for UnityEngine.Purchasing.UnityPurchasing: the billing service's entry point; it answers unpaid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Starts the store. The store knows the configured products but no prices, and every purchase is declined
    /// (<see cref="PurchaseFailureReason.PaymentDeclined"/>) unless <see cref="ApprovePurchases"/> is set.
    /// </summary>
    public static class UnityPurchasing
    {
        /// <summary>
        /// False: every purchase is declined. Only a test's own call sets it true; then a purchase is paid and
        /// handed to <see cref="IStoreListener.ProcessPurchase"/> with a receipt.
        /// </summary>
        public static bool ApprovePurchases;

        /// <summary>
        /// Answers the listener's OnInitialized with the configured products.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.Products)
            {
                products.Add(new Product(definition));
            }
            StoreController controller = new StoreController(listener, new ProductCollection(products));
            listener.OnInitialized(controller, controller);
        }
    }
}
