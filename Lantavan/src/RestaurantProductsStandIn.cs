/*
 * Holds a static list of eight restaurant categories, each with its name and a new empty product
 * list, so the category tabs exist before any items do.
 */
using System.Collections.Generic;

/// <summary>
/// The restaurant categories before ProductList.Init builds the real ones: the same tabs, no items.
/// </summary>
public static class RestaurantProductsStandIn
{
    /// <summary>
    /// MaitreD comes second here but has slot 8 in RestaurantEditor, so a category's place in this
    /// list is not its slot.
    /// </summary>
    public static List<RestaurantCategory> RestaurantCategories = new List<RestaurantCategory>
    {
        new RestaurantCategory("Theme", new List<RestaurantProduct>()),
        new RestaurantCategory("MaitreD", new List<RestaurantProduct>()),
        new RestaurantCategory("Floor", new List<RestaurantProduct>()),
        new RestaurantCategory("Window", new List<RestaurantProduct>()),
        new RestaurantCategory("Light", new List<RestaurantProduct>()),
        new RestaurantCategory("Table", new List<RestaurantProduct>()),
        new RestaurantCategory("Props", new List<RestaurantProduct>()),
        new RestaurantCategory("Feature", new List<RestaurantProduct>()),
    };
}
