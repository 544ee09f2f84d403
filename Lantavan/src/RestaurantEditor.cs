using System;
using System.Collections.Generic;
using Purchasing;
using RestaurantBuilding;
using LANTAVAN.Server;
using UserInterface.States;

/// <summary>
/// Changes the shown restaurant: previews an item in its slot, buys an item with coins and puts it
/// in the saved restaurant, or puts back an item already owned. Each change rebuilds the restaurant
/// and raises its event.
/// </summary>
public static class RestaurantEditor
{
    /// <summary>
    /// The slot of each restaurant category in RestaurantData.
    /// </summary>
    private static readonly Dictionary<string, int> _CATEGORY_SLOTS = new Dictionary<string, int>
    {
        { "Theme", 0 }, { "Floor", 1 }, { "Window", 2 }, { "Light", 3 }, { "Table", 4 },
        { "Props", 6 }, { "Feature", 7 }, { "MaitreD", 8 }
    };

    /// <summary>
    /// Fires after the layout changed; the bool is true when the change came from a purchase.
    /// </summary>
    public static event Action<RestaurantData, bool, RestaurantProduct> OnRestaurantUpdated;

    /// <summary>
    /// Fires when an item is shown in place before it is bought.
    /// </summary>
    public static event Action<RestaurantProduct> OnRestaurantPreviewed;

    #region Methods

    /// <summary>
    /// Builds a copy of the shown restaurant with the product in its slot. The saved restaurant is
    /// not changed.
    /// </summary>
    public static void Preview(RestaurantProduct product)
    {
        RestaurantData shown = RestaurantControl.Restaurant;
        var copy = new RestaurantData(new List<RestaurantProduct>(shown.activeProducts), shown.size, shown.worth);
        PutInSlot(copy, product);
        RestaurantBuilder.Instance.Build(copy);

        if (OnRestaurantPreviewed != null)
        {
            OnRestaurantPreviewed(product);
        }
    }

    /// <summary>
    /// Builds the shown restaurant again, dropping a preview.
    /// </summary>
    public static void EndPreview()
    {
        Changed(RestaurantControl.Restaurant, false, null);
    }

    /// <summary>
    /// Buys the product with coins. On success it goes into its slot, the restaurant is saved and
    /// rebuilt, and the feed learns of the decor purchase. The callback gets the result.
    /// </summary>
    public static void Purchase(RestaurantProduct product, Action<PurchaseResult> callback = null)
    {
        Store.Purchase(product, Currency.Standard, (result, receipt) =>
        {
            if (result == PurchaseResult.Success)
            {
                Place(product, true);
                FeedHandler.Instance.UpdateTootPriorityInformation(true);
                AnalyticsMediator.RestaurantInteractionIndicator(product.Id);
            }
            else
            {
                EndPreview();
            }

            if (callback != null)
            {
                callback(result);
            }
        });
    }

    /// <summary>
    /// Puts an item the player owns back in its slot and saves the restaurant.
    /// </summary>
    public static void Equip(RestaurantProduct product)
    {
        Place(product, false);
    }

    private static void Place(RestaurantProduct product, bool fromPurchase)
    {
        RestaurantData shown = RestaurantControl.Restaurant;
        PutInSlot(shown, product);
        RestaurantStateAssistant.Save(shown, null);
        Changed(shown, fromPurchase, product);
    }

    private static void Changed(RestaurantData data, bool fromPurchase, RestaurantProduct product)
    {
        RestaurantBuilder.Instance.Build(data);

        if (OnRestaurantUpdated != null)
        {
            OnRestaurantUpdated(data, fromPurchase, product);
        }
    }

    /// <summary>
    /// Fills missing slots with their defaults first, since a slot can only be set inside the list.
    /// </summary>
    private static void PutInSlot(RestaurantData data, RestaurantProduct product)
    {
        int slot = SlotOf(product);
        var defaults = new RestaurantData(new List<RestaurantProduct>(), data.size, data.worth);
        while (data.activeProducts.Count <= slot)
        {
            data.activeProducts.Add(SlotProduct(defaults, data.activeProducts.Count));
        }
        data.activeProducts[slot] = product;
    }

    private static int SlotOf(RestaurantProduct product)
    {
        RestaurantCategory category = ProductList.RestaurantCategories.Find(c => c.products.Contains(product));
        return _CATEGORY_SLOTS[category.name];
    }

    private static RestaurantProduct SlotProduct(RestaurantData data, int slot)
    {
        switch (slot)
        {
            case 0: return data.Theme;
            case 1: return data.Floor;
            case 2: return data.Windows;
            case 3: return data.Lights;
            case 4: return data.Tables;
            case 5: return data.Foreground;
            case 6: return data.Background;
            case 7: return data.Feature;
            default: return data.MaitreD;
        }
    }

    #endregion
}
