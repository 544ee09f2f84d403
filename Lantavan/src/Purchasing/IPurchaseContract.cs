using System.Collections.Generic;

namespace Purchasing
{
    /// <summary>
    /// The store's three parts: a transaction per currency, the virtual accounts and the billing backend.
    /// </summary>
    public interface IPurchaseContract
    {
        Transaction GetTransaction(Currency currency, Product product);

        Dictionary<Currency, CurrencyAccount> VirtualAccounts { get; }

        /// <summary>
        /// Each read may give a new backend; Biller keeps the one it initialises.
        /// </summary>
        IBill Biller { get; }
    }
}
