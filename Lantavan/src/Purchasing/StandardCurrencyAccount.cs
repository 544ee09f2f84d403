/*
 * Coin account: the balance is read from and written to WalletAssistant.StdCurrency, and every
 * write also calls NewChanges on the current user's wallet.
 */
using LANTAVAN.Server;

namespace Purchasing
{
    /// <summary>
    /// The coin balance, kept in WalletAssistant.StdCurrency.
    /// </summary>
    public class StandardCurrencyAccount : CurrencyAccount
    {
        public override Currency Currency
        {
            get { return Currency.Standard; }
        }

        protected override int Stored
        {
            get { return WalletAssistant.StdCurrency; }
            set
            {
                WalletAssistant.StdCurrency = value;
                UserAssistant.User.Wallet.NewChanges();
            }
        }
    }
}
