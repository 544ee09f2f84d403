/*
 * Builds the store catalog from four lists of product info and splits it into lists for each
 * category. It also runs the rotation of timed deals. Init fills a ProductSorter, builds the
 * category and deal lists from it, and then hands the sorter's definitions to Biller, which calls
 * AssignPrices back with localised prices. GetCurrentDeal picks the active deal. It keeps each
 * deal's UTC expiry in a map saved to the "Deals" file, and it stores its counters and flags in
 * PlayerPrefs. Init must run before GetProduct or GetCurrentDeal, because until then the lists are
 * empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANTAVAN.Server;
using LANTAVAN.Server.Core.LocalData;
using UserInterface.System;
using Localization = LANTAVAN.Localization.LocalizationMediator;
using FileIO = LANTAVAN.Utilities.FileIO;

using Random = UnityEngine.Random;

namespace Purchasing
{
    public static class ProductList
    {
        #region Variables and Properties

        /// <summary>
        /// Init replaces the sorter with a new one, so calling Init again drops every product built
        /// earlier.
        /// </summary>
        private static ProductSorter _sorter = new ProductSorter();
        private static Dictionary<string, Product> _standinCachedProducts;
        public static List<RestaurantCategory> RestaurantCategories = RestaurantProductsStandIn.RestaurantCategories;
        /// <summary>
        /// These lists start empty and are replaced by CreateProductLists, so code that reads them
        /// before Init finds no products.
        /// </summary>
        public static List<PremiumCurrencyProduct> DiamondProducts = new List<PremiumCurrencyProduct>();
        public static List<StoreProduct> FireworkBoosterProducts = new List<StoreProduct>();
        public static List<StoreProduct> MatchboxBoosterProducts = new List<StoreProduct>();
        public static List<StoreProduct> MultiBoosterProducts = new List<StoreProduct>();
        public static List<StoreProduct> PotBoosterProducts = new List<StoreProduct>();
        public static List<StoreProduct> SpatulaBoosterProducts = new List<StoreProduct>();
        public static List<StoreProduct> AirdropBoosterProducts = new List<StoreProduct>();
        public static List<StoreProduct> SwapBoosterProducts = new List<StoreProduct>();
        public static List<StoreProduct> BlowtorchBoosterProducts = new List<StoreProduct>();
        public static List<StoreProduct> BurnerBoosterProducts = new List<StoreProduct>();
        public static List<GroupedProduct> AllDeals = new List<GroupedProduct>();
        public static List<GroupedProduct> SmallDeals = new List<GroupedProduct>();
        public static List<GroupedProduct> LargeDeals = new List<GroupedProduct>();

        private static Dictionary<string, Product> AllProducts { get { return _sorter.AllProducts; } }

        #region Deals

        /// <summary>
        /// _currentDeal is held only in memory. _deals maps deal ids to UTC expiry times; it stays
        /// null until LoadDeals runs and is replaced, not merged, when the file is read.
        /// </summary>
        private static GroupedProduct _currentDeal;
        private static Dictionary<string, DateTime> _deals = null;

        #endregion

        #endregion

        /// <summary>
        /// Products of all four kinds are created before any list is built. Composite products are
        /// created last. Biller.Init comes last, so AssignPrices finds the products already in
        /// place.
        /// </summary>
        public static void Init(List<ConsumableProductInfo> consumableInfo, List<DurableProductInfo> durableInfo, List<CompositeProductInfo> compositeInfo, List<RestaurantProductInfo> restaurantInfo)
        {
            _sorter = new ProductSorter();
            _sorter.CreateProducts<ConsumableProductInfo>(consumableInfo, new ConsumableProductCreator());
            _sorter.CreateProducts<DurableProductInfo>(durableInfo, new DurableProductCreator());
            _sorter.CreateProducts<RestaurantProductInfo>(restaurantInfo, new RestaurantProductCreator());
            _sorter.CreateProducts<CompositeProductInfo>(compositeInfo, new CompositeProductCreator());

            CreateProductLists();
            Biller.Init(_sorter.Definitions, AssignPrices);
        }

        #region List Creation

        static void CreateProductLists()
        {
            CreateCategories();
            // Each call asks the sorter for the products filed under that name, sorted
            // numerically.
            DiamondProducts = _sorter.GetProductsList<PremiumCurrencyProduct>("Diamond", SortMode.Numerical);
            FireworkBoosterProducts = _sorter.GetProductsList<StoreProduct>("FireworkB", SortMode.Numerical);
            MatchboxBoosterProducts = _sorter.GetProductsList<StoreProduct>("MatchboxB", SortMode.Numerical);
            MultiBoosterProducts = _sorter.GetProductsList<StoreProduct>("MultiB", SortMode.Numerical);
            PotBoosterProducts = _sorter.GetProductsList<StoreProduct>("PotB", SortMode.Numerical);
            SpatulaBoosterProducts = _sorter.GetProductsList<StoreProduct>("SpatulaB", SortMode.Numerical);
            AirdropBoosterProducts = _sorter.GetProductsList<StoreProduct>("AirdropB", SortMode.Numerical);
            SwapBoosterProducts = _sorter.GetProductsList<StoreProduct>("SwapB", SortMode.Numerical);
            BlowtorchBoosterProducts = _sorter.GetProductsList<StoreProduct>("BlowtorchB", SortMode.Numerical);
            BurnerBoosterProducts = _sorter.GetProductsList<StoreProduct>("BurnerB", SortMode.Numerical);
            CreateDeals();
        }

        /// <summary>
        /// SortMode.None keeps the sorter's order, and AllDeals holds the small deals first, then
        /// the large ones.
        /// </summary>
        static void CreateDeals()
        {
            SmallDeals = _sorter.GetProductsList<GroupedProduct>("PublicDeal1", SortMode.None);
            LargeDeals = _sorter.GetProductsList<GroupedProduct>("PublicDeal2", SortMode.None);

            AllDeals = new List<GroupedProduct>();
            AllDeals.AddRange(SmallDeals);
            AllDeals.AddRange(LargeDeals);

            // After a new Init, a remembered deal whose id is no longer in the catalog is dropped.
            // The GetProduct call logs an error for that missing id.
            if (_currentDeal != null && GetProduct(_currentDeal.Id) == null)
                _currentDeal = null;
        }

        /// <summary>
        /// Picks a deal in three stages: keep the current deal if it is still valid; else resume a
        /// recorded deal that has not expired; else start a new deal from the pool, falling back to
        /// the recorded deal that expired earliest.
        /// </summary>
        public static GroupedProduct GetCurrentDeal()
        {
            if (_deals == null)
                LoadDeals();

            // If there is a current deal that is not expired and it has not yet been purchased
            if (_currentDeal != null && !_currentDeal.IsExpired() && !_currentDeal.IsPurchased())
                return _currentDeal;

            var availDeals = new List<GroupedProduct>();
            // The fallback starts at the current time, so only deals whose stored expiry is
            // already past can become the fallback. With expiries a day ago and a week ago, the
            // one from a week ago wins.
            var nearestExpiration = DateTime.UtcNow;
            GroupedProduct nearestExpirationDeal = null;

            // Active deal, if we have one saved check if its still active, otherwise choose another handful
            for (int index = 0; index < AllDeals.Count; index++)
            {
                // If there is a valid deal that has expiration data
                if (_deals.ContainsKey(AllDeals[index].Id))
                {
                    // Check to see if it is still active
                    var expirationDate = _deals[AllDeals[index].Id];
                    // Purchased or undownloaded deals are skipped even when their stored expiry is
                    // still in the future.
                    if (DateTime.UtcNow < expirationDate && !AllDeals[index].IsPurchased() && AllDeals[index].IsDownloaded())
                    {
                        _currentDeal = AllDeals[index];
                        // Copies the stored expiry onto the product object, so the check on the
                        // next call sees the same expiry.
                        _currentDeal.ExpirationDate = expirationDate;
                        return _currentDeal;
                    }
                }
            }

            // Get deals from the pool we want to use.
            var dealPool = GetCurrentDealPool();
            for (int index = 0; index < dealPool.Count; index++)
            {
                if (!dealPool[index].IsDownloaded())
                    continue;

                // If the deal has been used before
                if (_deals.ContainsKey(dealPool[index].Id))
                {
                    // A show-once deal with any record is never picked again from the pool.
                    if (dealPool[index].ShowOnce())
                        continue;
                    // record the deal with the closest expiry
                    var expiryDate = _deals[dealPool[index].Id];
                    if (expiryDate < nearestExpiration)
                    {
                        nearestExpirationDeal = dealPool[index];
                        nearestExpiration = expiryDate;
                    }
                }
                // If there is no record of the current deal then this deal is available
                else
                {
                    availDeals.Add(dealPool[index]);
                }
            }

            // Select a random available deal, otherwise the one with the closest expiry
            if (availDeals.Count > 0)
            {
                // Unity's PlayerPrefs.GetInt returns 0 for a missing key. So the first time any
                // deal is available, this fixed product is chosen if the catalog has it, whether
                // or not it is in availDeals, and the flag is set so this happens only once.
                if (PlayerPrefs.GetInt("seenChristmas") == 0)
                {
                    var christDeal = GetProduct<GroupedProduct>("hb.comp.christmassmall");
                    if (christDeal != null)
                    {
                        SetActiveDeal(christDeal);
                        PlayerPrefs.SetInt("seenChristmas", 1);
                        return _currentDeal;
                    }
                }
                // The int overload of Random.Range excludes its upper bound, so the index runs
                // from 0 to Count - 1.
                SetActiveDeal(availDeals[Random.Range(0, availDeals.Count)]);
            }
            else if (nearestExpirationDeal != null)
            {
                SetActiveDeal(nearestExpirationDeal);
            }
            // When no branch picks a deal, the earlier _currentDeal is returned unchanged, and it
            // may be null.
            return _currentDeal;
        }

        /// <summary>
        /// With fewer than three fiat receipts the pools alternate: dealsShown 0 gives (0+1)%3 = 1,
        /// a small deal, and dealsShown 2 gives 3%3 = 0, a large one, so every third deal shown is
        /// large. From three receipts on, AllDeals is used.
        /// </summary>
        static List<GroupedProduct> GetCurrentDealPool()
        {
            int dealsShown = PlayerPrefs.GetInt("dealsShown");
            int lastDealPool = PlayerPrefs.GetInt("lastDealPool");
            int receiptNum = WalletAssistant.FiatReceipts.Count;

            if (receiptNum < 3)
            {
                return (dealsShown + 1) % 3 == 0 ? LargeDeals : SmallDeals;
            }
            // This runs once: only the records of show-once deals are kept, so every other deal
            // counts as unseen again. The trimmed map reaches disk on the next SetActiveDeal.
            if (lastDealPool == 0)
            {
                var newDeals = new Dictionary<string, DateTime>();
                foreach (var deal in _deals)
                {
                    var product = GetProduct<GroupedProduct>(deal.Key);
                    if (product == null)
                        continue;
                    if (product.ShowOnce())
                        newDeals.Add(product.Id, deal.Value);
                }
                _deals = newDeals;
                PlayerPrefs.SetInt("lastDealPool", 1);
            }
            return AllDeals;
        }

        /// <summary>
        /// _deals must already be loaded, which GetCurrentDeal does. Only ids that already have a
        /// record are updated, and the change is not written to disk here.
        /// </summary>
        public static void SetDealExpired(GroupedProduct product)
        {
            if (!_deals.ContainsKey(product.Id))
                return;

            _deals[product.Id] = product.ExpirationDate;
        }

        /// <summary>
        /// A missing "Deals" file gives an empty map, so every deal starts as unseen.
        /// </summary>
        static void LoadDeals()
        {
            if (FileIO.FileExists("Deals", string.Empty))
                _deals = FileIO.Deserialize<Dictionary<string, DateTime>>(FileIO.ReadFromDisk<string>("Deals", string.Empty));
            else
                _deals = new Dictionary<string, DateTime>();
        }

        /// <summary>
        /// Expiry is the current UTC time plus the deal's Duration; a 24-hour deal set at 10:00 UTC
        /// expires at 10:00 the next day. The dealsShown increment moves the small and large
        /// alternation forward, and the whole map is written to disk each time.
        /// </summary>
        static void SetActiveDeal(GroupedProduct product)
        {
            var expirationDate = DateTime.UtcNow + product.Duration;
            if (_deals.ContainsKey(product.Id))
                _deals[product.Id] = expirationDate;
            else
                _deals.Add(product.Id, expirationDate);
            _currentDeal = product;
            _currentDeal.ExpirationDate = expirationDate;
            PlayerPrefs.SetInt("dealsShown", PlayerPrefs.GetInt("dealsShown") + 1);
            FileIO.WriteToDisk(FileIO.SerializeToString(_deals), "Deals", string.Empty);
        }
        #endregion

        #region Utilities      

        /// <summary>
        /// Prices are copied only onto catalog products whose id matches a definition; other
        /// definitions are ignored.
        /// </summary>
        static void AssignPrices(BillerState state, List<ProductDefinition> definitions)
        {
            for (int i = 0; i < definitions.Count; i++)
            {
                if (AllProducts.ContainsKey(definitions[i].id))
                    AllProducts[definitions[i].id].SetLocalisedPrice(definitions[i].localisedPrice);
            }
            AnalyticsMediator.SetCurrencyCode(Biller.GetCurrencyCode());
        }

        static void CreateCategories()
        {
            var categories = new List<RestaurantCategory>();
            // Each of these eight names becomes one RestaurantCategory holding the restaurant
            // products filed under that name.
            var catNames = new List<string>() { "Theme", "MaitreD", "Floor", "Window", "Light", "Table", "Props", "Feature" };
            for (int i = 0; i < catNames.Count; i++)
            {
                categories.Add(new RestaurantCategory(catNames[i], _sorter.GetProductsList<RestaurantProduct>(catNames[i], SortMode.None)));
            }
            RestaurantCategories = categories;
        }

        public static Product GetProduct(string id)
        {
            return GetProduct<Product>(id);
        }

        /// <summary>
        /// The three checks log an error and return null. A product of a different type also gives
        /// null through the as cast, but without a log.
        /// </summary>
        public static T GetProduct<T>(string id) where T : Product
        {
            if (_sorter == null)
            {
                UnityEngine.Debug.LogError("Product sorter is null");
                return null;
            }
            else if (AllProducts == null || AllProducts.Count == 0)
            {
                UnityEngine.Debug.LogError("Products have not been created yet");
                return null;
            }
            else if (!AllProducts.ContainsKey(id))
            {
                UnityEngine.Debug.LogError("Product not found: " + id);
                return null;
            }
            else
                return AllProducts[id] as T;
        }

        /// <summary>
        /// Only the Failed case reads the receipt, formatting its error into the localised body.
        /// Success also plays a random sound from the purchase group. Other results show no popup.
        /// </summary>
        public static void PurchaseResultPopup(PurchaseResult result, Receipt receipt)
        {
            GenericPopup popup = null;
            switch (result)
            {
                case PurchaseResult.Success:
                    popup = new GenericPopup("purchaseSuccessTitle", "purchaseSuccessBody").AddButton("purchaseResultButton", ButtonStyle.Confirm, null);
                    AudioController.Instance.PlayRandomFromGroup("PurchaseGroup", 0f);
                    break;
                case PurchaseResult.Failed:
                    popup = new GenericPopup("purchaseFailTitle", string.Format(Localization.Localize("purchaseFailBody"), receipt.error)).AddButton("purchaseResultButton", ButtonStyle.Confirm, null);
                    break;
                case PurchaseResult.Cancelled:
                    popup = new GenericPopup("purchaseCancelTitle", "purchaseCancelBody").AddButton("purchaseResultButton", ButtonStyle.Confirm, null);
                    break;
                default:
                    break;
            }
            if (popup != null)
                PopupMachine.Spawn(popup, true);
        }

        #endregion
    }
}
