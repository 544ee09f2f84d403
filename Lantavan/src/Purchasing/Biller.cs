using System;
using System.Collections.Generic;

namespace Purchasing
{
    /// <summary>
    /// Static front for the billing backend. It takes Store.Contract.Biller once and keeps that
    /// instance, since each read of the contract's property makes a new backend with no store state.
    /// </summary>
    public static class Biller
    {
        private static IBill _bill;

        private static IBill Bill
        {
            get
            {
                if (_bill == null)
                    _bill = Store.Contract.Biller;
                return _bill;
            }
        }

        public static void Init(List<ProductDefinition> definitions, Action<BillerState, List<ProductDefinition>> callback)
        {
            Bill.Init(definitions, callback);
        }

        public static string GetCurrencyCode()
        {
            return Bill.GetCurrencyCode();
        }

        /// <summary>
        /// Buys through the same backend that Init registered the products with.
        /// </summary>
        public static void Purchase(string storeId, OnPurchased callback)
        {
            Bill.Purchase(storeId, callback);
        }
    }
}
