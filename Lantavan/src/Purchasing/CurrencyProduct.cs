using System.Collections.Generic;

namespace Purchasing
{
    /// <summary>
    /// A pack of virtual currency: applying it credits Amount of Currency.
    /// </summary>
    public class CurrencyProduct : StoreProduct
    {
        public CurrencyProduct(string id, string name, Dictionary<Currency, int> prices, Currency currency, int amount)
            : base(id, name, true, prices)
        {
            Currency = currency;
            Amount = amount;
        }

        /// <summary>The currency the pack grants.</summary>
        public Currency Currency { get; private set; }

        /// <summary>How much the pack grants.</summary>
        public int Amount { get; private set; }

        public override void Apply()
        {
            Bank.CreditCurrency(Currency, Amount);
            AnalyticsMediator.FireReceivedCurrency(Currency.ToString(), Amount, Id, "IAP");
        }
    }
}
