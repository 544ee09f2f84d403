/*
 * Diamond account: the balance is read from and written to WalletAssistant.PremCurrency, and every
 * write also calls NewChanges on the current user's wallet.
 */
using LANTAVAN.Server;

namespace Purchasing
{
    /// <summary>
    /// The diamond balance, kept in WalletAssistant.PremCurrency.
    /// </summary>
    public class PremiumCurrencyAccount : CurrencyAccount
    {
        public override Currency Currency
        {
            get { return Currency.Premium; }
        }

        protected override int Stored
        {
            get { return WalletAssistant.PremCurrency; }
            set
            {
                WalletAssistant.PremCurrency = value;
                UserAssistant.User.Wallet.NewChanges();
            }
        }
    }
}
