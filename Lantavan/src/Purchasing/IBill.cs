using System;
using System.Collections.Generic;

namespace Purchasing
{
    /// <summary>
    /// A billing backend that sells products for real money.
    /// </summary>
    public interface IBill
    {
        /// <summary>
        /// Registers the products; the callback later gets Ready and the definitions that got a
        /// localised price, or Failed and an empty list.
        /// </summary>
        void Init(List<ProductDefinition> products, Action<BillerState, List<ProductDefinition>> callback);

        void Purchase(string storeId, OnPurchased callback);

        string GetCurrencyCode();

        List<string> DurablePurchases();
    }
}
