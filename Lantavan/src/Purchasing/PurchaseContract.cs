/*
 * Chooses the transaction type for each currency, owns the virtual currency accounts and supplies
 * the billing backend for store purchases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Purchasing
{
	public class PurchaseContract : IPurchaseContract
	{
		private Dictionary<Currency, CurrencyAccount> _virtualAccounts;

		public PurchaseContract()
		{

		}

		public Transaction GetTransaction(Currency currency, Product product)
		{
			switch( currency )
			{
				case Currency.Fiat:
					return new FiatTransaction(product);
				case Currency.Premium:
					return new VirtualTransaction(product, Currency.Premium);
				case Currency.Standard:
					return new VirtualTransaction(product, Currency.Standard);
				default:
					// Any currency other than Fiat, Premium or Standard throws instead of
					// returning null.
					throw new Exception(string.Format("Transaction not found for currency {0}", currency));
			}
		}

		public Dictionary<Currency, CurrencyAccount> VirtualAccounts
		{
			get
			{
				if( _virtualAccounts == null )
				{
					// The accounts are built on first access, and the same instances are returned
					// on every later read.
					_virtualAccounts = new Dictionary<Currency, CurrencyAccount>{
						{ Currency.Premium, new PremiumCurrencyAccount() },
						{ Currency.Standard, new StandardCurrencyAccount()}
					};
				}
				return _virtualAccounts;
			}
		}

		public IBill Biller
		{
			// Each read creates a new wrapper, so a caller must keep the instance it initialised
			// and use it for purchases, because state held in one instance is not visible through
			// another.
			get { return new UnityPurchasingWrapper(); }
		}
	}
}
