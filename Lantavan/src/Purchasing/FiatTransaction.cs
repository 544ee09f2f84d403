using System;
using LANTAVAN.Server;

namespace Purchasing
{
    /// <summary>
    /// Buys a product with real money through the billing backend that Biller keeps. A successful
    /// purchase records its compressed receipt in the wallet.
    /// </summary>
    public class FiatTransaction : Transaction
    {
        private readonly Product _product;

        public FiatTransaction(Product product)
        {
            _product = product;
        }

        public override void Purchase(Action<PurchaseResult, Receipt> callback)
        {
            Biller.Purchase(_product.StoreId, (result, storeReceipt, error) =>
            {
                var receipt = new Receipt(_product.Id, _product.LocalisedPrice, Currency.Fiat, error, storeReceipt);
                if (result == PurchaseResult.Success)
                {
                    WalletAssistant.AddFiatReceipt(receipt.Compress());
                    AnalyticsMediator.FirePurchaseEvent(_product.Id, string.Empty, storeReceipt, receipt.signature, receipt.price, "Store", true);
                }
                callback(result, receipt);
            });
        }
    }
}
