/*
 * Adapts Unity IAP to the game's IBill interface. Init registers each product definition under its
 * store id and starts Unity's initialisation with this object as listener, and the cached init
 * callback later receives either Ready with the matched definitions or Failed. Purchase stores one
 * pending callback and starts the store purchase. ProcessPurchase validates the receipt and
 * reports success or failure, while OnPurchaseFailed reports the store's failure reason; both then
 * clear the pending callback. Purchase, GetCurrencyCode and DurablePurchases return nothing useful
 * until OnInitialized has stored the controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;
using Product = UnityEngine.Purchasing.Product;
using ProductDefinition = Purchasing.ProductDefinition;
using Purchasing;

public class UnityPurchasingWrapper : IStoreListener, IBill
{
	private IStoreController m_StoreController; 				// The Unity Purchasing system.
	private IExtensionProvider m_StoreExtensionProvider; 		// The store-specific Purchasing subsystems.
	/// <summary>
	/// This is held until Unity calls back OnInitialized or OnInitializeFailed.
	/// </summary>
	private Action<BillerState, List<ProductDefinition>> _initCache;
	/// <summary>
	/// The keys are store ids, matched in OnInitialized against the ids of the store's product
	/// definitions.
	/// </summary>
	private Dictionary<string, ProductDefinition> _definitions;
	/// <summary>
	/// There is a single slot, so starting a second purchase before the first resolves replaces the
	/// first callback, and only the second caller is told the result.
	/// </summary>
	private OnPurchased _onPurchasedCache;

	public UnityPurchasingWrapper()
	{
		
	}

	#region IBill implementation

	public void Init(List<ProductDefinition> products, Action<BillerState, List<ProductDefinition>> callback)
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(), new IPurchasingModule[0]);

		// Each Init replaces both the definitions map and the init callback.
		_definitions = new Dictionary<string, ProductDefinition>();
		_initCache = callback;

		for( int i = 0; i < products.Count; ++i )
		{
			Debug.Log(products[i].id);
			builder.AddProduct(products[i].storeId, products[i].isConsumable ? ProductType.Consumable : ProductType.NonConsumable);
			// Dictionary.Add throws on a repeated storeId, so a duplicate aborts Init before
			// Initialize is called.
			_definitions.Add(products[i].storeId, products[i]);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		// Both references are set together in OnInitialized, so both must be non-null.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void Purchase(string productId, OnPurchased callback)
	{
		try
		{
			if( IsInitialized() )
			{
				// The lookup uses the store product id and gives null for an id the store does not
				// know.
				Product product = m_StoreController.products.WithID(productId);
				if( product != null && product.availableToPurchase )
				{
					Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					// The callback is stored before the purchase starts, so the listener methods
					// that report the result can find it.
					_onPurchasedCache = callback;
					m_StoreController.InitiatePurchase(product);
				}
				else
				{
					if( callback != null )
					{
						callback.Invoke(Purchasing.PurchaseResult.Failed, string.Empty, "Product is either not found or is not available for purchase");
					}
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			else
			{
				Debug.Log("BuyProductID FAIL. Not initialized.");
				if( callback != null )
				{
					callback.Invoke(Purchasing.PurchaseResult.Failed, string.Empty, "BuyProductID FAIL. Not initialized.");
				}
			}
		}
		catch( Exception e )
		{
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
			if( callback != null )
			{
				callback.Invoke(Purchasing.PurchaseResult.Failed, string.Empty, "Exception during purchase. " + e);
			}
		}
	}

	public string GetCurrencyCode()
	{
		if( !IsInitialized() )
		{
			return string.Empty;
		}
		Product[] productlist = m_StoreController.products.all;

		if( productlist == null || productlist.Length == 0 )
		{
			return string.Empty;
		}

		// The currency code is taken from the first product the store returned.
		return productlist[0].metadata.isoCurrencyCode;
	}

	public List<string> DurablePurchases()
	{
		List<string> purchases = new List<string>();

		if( !IsInitialized() )
		{
			return purchases;
		}
		Product[] productlist = m_StoreController.products.all;

		if( productlist == null )
		{
			return purchases;
		}

		for( int i = 0; i < productlist.Length; ++i)
		{
			// Every product defined as non-consumable is listed by its store id; receipts are not
			// checked here.
			if( productlist[i].definition.type == ProductType.NonConsumable )
			{
				purchases.Add(productlist[i].definition.id);
			}
		}
		return purchases;
	}

	#endregion

	#region IStoreListener implementation

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		if( _initCache != null )
		{
			// The failure reason is dropped; the caller gets only Failed and an empty list.
			_initCache.Invoke(Purchasing.BillerState.Failed, new List<ProductDefinition>());
		}
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		bool validPurchase = true;

		// The validator checks Google Play and Apple receipts against the tangle data and the
		// app's bundle id.
		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);
		try
		{
			// On Google Play, result has a single product ID.
			// On Apple stores, receipts contain multiple products.
			IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);
			// For informational purposes, we list the receipt(s)
			Debug.Log("Receipt is valid. Contents:");
			// Each receipt found is logged: its product id, purchase date and transaction id.
			foreach (IPurchaseReceipt productReceipt in result) {
				Debug.Log(productReceipt.productID);
				Debug.Log(productReceipt.purchaseDate);
				Debug.Log(productReceipt.transactionID);
			}
		}
		catch (IAPSecurityException)
		{
			// A receipt that fails validation is reported to the caller as Failed, not Success.
			Debug.Log("Invalid receipt, not unlocking content");
			validPurchase = false;
		}
		
		// A purchase that arrives with no pending callback, such as one from an earlier session,
		// is still completed but not reported to anyone.
		if( _onPurchasedCache != null )
		{
			if( validPurchase )
			{
				_onPurchasedCache.Invoke(Purchasing.PurchaseResult.Success, e.purchasedProduct.receipt, string.Empty);
			}
			else
			{
				_onPurchasedCache.Invoke(Purchasing.PurchaseResult.Failed, e.purchasedProduct.receipt, "Purchase not valid");
			}
		}

		_onPurchasedCache = null;
		// Complete tells Unity IAP the purchase is finished so it will not deliver it again; this
		// happens even when validation failed.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		if( _onPurchasedCache != null )
		{
			// The caller receives the name of the failure-reason enum value as its message.
			_onPurchasedCache.Invoke(Purchasing.PurchaseResult.Failed, string.Empty, p.ToString());
		}

		_onPurchasedCache = null;
	}

	#endregion

	#region IStoreListener implementation

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;

		// If either argument is null, the method returns here and the init callback is never
		// invoked.
		if( !IsInitialized() )
		{
			return;
		}
		Product[] products = m_StoreController.products.all;
		List<ProductDefinition> newProducts = new List<ProductDefinition>();

		for( int i = 0; i < products.Length; ++i )
		{
			// Store products whose id was not registered through Init are skipped.
			if( !_definitions.ContainsKey(products[i].definition.id) )
			{
				continue;
			}

			// This writes the localised price into the same definition objects passed to Init, so
			// the caller's list sees the update.
			_definitions[products[i].definition.id].localisedPrice = products[i].metadata.localizedPriceString;
			newProducts.Add(_definitions[products[i].definition.id]);
		}
		if( _initCache != null )
		{
			// Ready carries only the definitions the store actually returned, so a product the
			// store rejected is missing from the list.
			_initCache.Invoke(Purchasing.BillerState.Ready, newProducts);
		}
	}

	#endregion
}
