/*
 * Defines a store product backed by an asset bundle. It counts as downloaded when
 * AssetLibraryAssistant reports that a bundle with its BundleName exists, and by default that name
 * is the product Id. Download does nothing here; subclasses can override it.
 */
using System.Collections.Generic;
using LANTAVAN.AssetLibrary;

namespace Purchasing
{
	public abstract class DownloadableProduct : StoreProduct
	{
		protected DownloadableProduct(string id, string name, bool isConsumable, Dictionary<Currency, int> prices) : base(id, name, isConsumable, prices)
		{
		}

		public virtual string BundleName
		{
			get { return Id; }
		}

		public virtual bool IsDownloaded()
		{
			return AssetLibraryAssistant.BundleExists(BundleName);
		}

		public virtual void Download()
		{

		}
	}
}
