// Stand-in for UnityEngine.Purchasing.Security.IPurchaseReceipt: one validated purchase in a receipt.
using System;

namespace UnityEngine.Purchasing.Security
{
    /// <summary>
    /// A purchase the validator confirmed.
    /// </summary>
    public interface IPurchaseReceipt
    {
        /// <summary>
        /// The product's store id.
        /// </summary>
        string productID { get; }

        /// <summary>
        /// When it was bought.
        /// </summary>
        DateTime purchaseDate { get; }

        /// <summary>
        /// The store's transaction id.
        /// </summary>
        string transactionID { get; }
    }
}
