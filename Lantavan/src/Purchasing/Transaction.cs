using System;

namespace Purchasing
{
    /// <summary>
    /// One purchase of one product in one currency.
    /// </summary>
    public abstract class Transaction
    {
        /// <summary>
        /// Runs the purchase and calls back once with the result and its receipt.
        /// </summary>
        public abstract void Purchase(Action<PurchaseResult, Receipt> callback);
    }
}
