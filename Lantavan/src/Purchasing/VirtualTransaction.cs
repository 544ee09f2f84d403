using System;
using LANTAVAN.Server;

namespace Purchasing
{
    /// <summary>
    /// Pays a product from a virtual account: CantAfford when the balance is too small, otherwise
    /// the price is debited and the receipt recorded.
    /// </summary>
    public class VirtualTransaction : Transaction
    {
        private readonly Product _product;
        private readonly Currency _currency;

        public VirtualTransaction(Product product, Currency currency)
        {
            _product = product;
            _currency = currency;
        }

        public override void Purchase(Action<PurchaseResult, Receipt> callback)
        {
            CurrencyAccount account = Store.Contract.VirtualAccounts[_currency];
            // A product without a price in this currency reports int.MaxValue, so it is never affordable.
            int price = _product.Price(_currency);
            var receipt = new Receipt(_product.Id, price.ToString(), _currency);

            if (!account.CanAfford(price))
            {
                callback(PurchaseResult.CantAfford, receipt);
                return;
            }

            account.Debit(price);
            WalletAssistant.AddVirtualReceipt(receipt.Compress());
            AnalyticsMediator.FireSpentCurrency(_currency.ToString(), price, _product.Id, _product.GetType().Name);
            callback(PurchaseResult.Success, receipt);
        }
    }
}
