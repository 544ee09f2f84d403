/*
 * Static purchase front end: Init stores the contract, and every Purchase overload funnels into
 * the four-argument one, which gets a transaction for the currency and product and runs it. On
 * completion a successful applied purchase applies the product, then the caller's callback runs,
 * then the global OnPurchaseComplete event fires. Manual purchases skip applying and the event,
 * and can report through FirePurchaseComplete. Receipt records a purchase and can compress itself
 * into a short summary.
 */
using System;

namespace Purchasing {
	internal static class Store {
		public static bool IsInitialised {
			get {
				return Contract != null;
			}
		}

	  public static IPurchaseContract Contract { get; private set; }

		public delegate void PurchaseComplete(PurchaseResult result, Receipt receipt);
		public static event PurchaseComplete OnPurchaseComplete;

		public static void Init(IPurchaseContract contract) {
			Contract = contract;
		}
		public static void Purchase(Product product, Action<PurchaseResult, Receipt> callback = null) {
			Purchase(product, product.GetDefaultCurrency(), callback);
		}

		public static void Purchase(Product product, Action<PurchaseResult, Receipt> callback,  bool applyProduct) {
			Purchase(product, product.GetDefaultCurrency(), callback, applyProduct);
		}

		public static void Purchase(Product product, Currency currency, Action<PurchaseResult, Receipt> callback = null) {
			Purchase(product, currency, callback, true);
		}

		public static void PurchaseManual(Product product, Currency currency, Action<PurchaseResult, Receipt> callback)  {
			Purchase(product, currency, callback, false);
		}

	  /// <summary>
	  /// Init must have run first, since Contract is used without a check. The order is apply, then
	  /// the caller's callback, then the event, so both see the product already applied.
	  /// </summary>
	  public static void Purchase(Product product, Currency currency, Action<PurchaseResult, Receipt> callback, bool applyProduct) {
			Transaction transaction = Contract.GetTransaction(currency, product);
			transaction.Purchase((result, receipt) => {
				if (result == PurchaseResult.Success && applyProduct)
					product.Apply();
				if (callback != null)
					callback(result, receipt);

				// Fires for any result, not only Success, whenever applyProduct is true.
				if (OnPurchaseComplete != null && applyProduct)
					OnPurchaseComplete(result, receipt);
				
			});
		}

		/** Used When doing manual purchases, ie, consumables so they count towards stats **/
		public static void FirePurchaseComplete(PurchaseResult result, Receipt receipt) {
			if (OnPurchaseComplete != null)
				OnPurchaseComplete(result, receipt);
		}

	}

	public class Receipt {
	  public string productId;
	  public DateTime datePurchased;
	  public string price;
		public Currency currency;
	  public string error;
		public string signature;
		public string storeReciept;
    public Receipt(string id, string price, Currency currency, string error = "", string storeReciept = "") {
			this.productId = id;
			this.price = price;
			this.currency = currency;
			this.datePurchased = DateTime.UtcNow;
			this.error = error;
			this.storeReciept = storeReciept;
    }

		public string Compress() {
			return string.Format("id:{0},date:{1},err:{2},store:{3}",
					productId,
					datePurchased.ToShortDateString(),
					Sample(error, 20),
					Sample(storeReciept, 10)
				);
		}

		/// <summary>
		/// Cuts to at most chars characters: Sample("abcdef", 4) gives "abcd", a 3-character input
		/// comes back whole, and null or empty gives an empty string.
		/// </summary>
		public string Sample(string input, int chars) {
			if (string.IsNullOrEmpty(input))
				return string.Empty;
			if (input.Length < chars)
				return input;

			return input.Substring(0, chars);
		}
	}
}
