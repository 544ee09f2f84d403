/*
 * Static front for virtual currency: Amount and CreditCurrency go to the CurrencyAccount that
 * Store.Contract.VirtualAccounts holds for each currency, so Store.Contract must be set up before
 * any balance call. Change callbacks are kept here, as one delegate chain per currency, and fired
 * through Notify with the new balance.
 */
using System;
using System.Collections.Generic;

namespace Purchasing
{
    /// <summary>
    /// The virtual-currency balances, read and changed through the contract's accounts. Subscribers
    /// get the new balance on every change.
    /// </summary>
    public static class Bank
    {
        private static readonly Dictionary<Currency, Action<int>> _subscribers = new Dictionary<Currency, Action<int>>();

        private static CurrencyAccount Account(Currency currency)
        {
            // The dictionary indexer throws KeyNotFoundException for a currency that the contract
            // has no account for.
            return Store.Contract.VirtualAccounts[currency];
        }

        public static void CreditCurrency(Currency currency, int amount)
        {
            Account(currency).Credit(amount);
        }

        public static int Amount(Currency currency)
        {
            return Account(currency).Balance;
        }

        public static void Subscribe(Currency currency, Action<int> onChange)
        {
            Action<int> current;
            _subscribers.TryGetValue(currency, out current);
            // For a new currency TryGetValue leaves current null, and null plus a delegate is that
            // delegate, so the first subscriber needs no special case; subscribing the same
            // handler twice makes it run twice per change.
            _subscribers[currency] = current + onChange;
        }

        public static void Unsubscribe(Currency currency, Action<int> onChange)
        {
            Action<int> current;
            // Removing the last handler leaves a null entry, which Notify checks for; removing a
            // handler that was never added leaves the chain as it was.
            if (_subscribers.TryGetValue(currency, out current))
                _subscribers[currency] = current - onChange;
        }

        /// <summary>
        /// Called by the accounts after each change.
        /// </summary>
        internal static void Notify(Currency currency, int balance)
        {
            Action<int> handlers;
            if (_subscribers.TryGetValue(currency, out handlers) && handlers != null)
                handlers(balance);
        }
    }
}
