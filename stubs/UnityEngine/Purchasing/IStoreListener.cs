// Stand-in for UnityEngine.Purchasing.IStoreListener: the game's receiver of the billing service's answers.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Told when the store is ready or failed, and of each purchase's outcome.
    /// </summary>
    public interface IStoreListener
    {
        /// <summary>
        /// The store is ready; the controller lists the configured products and starts purchases.
        /// </summary>
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        /// <summary>
        /// The store could not start.
        /// </summary>
        void OnInitializeFailed(InitializationFailureReason error);

        /// <summary>
        /// A purchase was paid; its receipt is on the product.
        /// </summary>
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        /// <summary>
        /// A purchase was not paid.
        /// </summary>
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }
}
