// Stand-in for UnityEngine.Purchasing.IStoreController: the billing service's product list and purchase starter.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The ready store.
    /// </summary>
    public interface IStoreController
    {
        /// <summary>
        /// The configured products.
        /// </summary>
        ProductCollection products { get; }

        /// <summary>
        /// Starts buying the product; the listener hears the outcome.
        /// </summary>
        void InitiatePurchase(Product product);
    }
}
