// Stand-in for the billing service's store connection (what UnityPurchasing hands to OnInitialized).
using System;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The started store: lists the products and answers each purchase, declined unless
    /// <see cref="UnityPurchasing.ApprovePurchases"/> is set.
    /// </summary>
    internal class StoreController : IStoreController, IExtensionProvider
    {
        private readonly IStoreListener _listener;

        /// <summary>
        /// The configured products.
        /// </summary>
        public ProductCollection products { get; private set; }

        internal StoreController(IStoreListener listener, ProductCollection products)
        {
            _listener = listener;
            this.products = products;
        }

        /// <summary>
        /// Declines the purchase, or with approval gives the product a receipt and hands it to ProcessPurchase.
        /// </summary>
        public void InitiatePurchase(Product product)
        {
            if (!UnityPurchasing.ApprovePurchases)
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.receipt = string.Format("{{\"Store\":\"StandIn\",\"TransactionID\":\"{0}\",\"Payload\":\"{1}\"}}", Guid.NewGuid().ToString("N"), product.definition.id);
            _listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }
}
