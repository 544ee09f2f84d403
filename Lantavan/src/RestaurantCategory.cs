using System.Collections.Generic;
using LANTAVAN.Localization;

/// <summary>
/// One tab of the restaurant editor: a category name and its items.
/// </summary>
public class RestaurantCategory
{
    public string name;
    public List<RestaurantProduct> products;

    public RestaurantCategory(string name, List<RestaurantProduct> products)
    {
        this.name = name;
        this.products = products;
    }

    /// <summary>
    /// The text key is "restaurantCategory" plus the name, e.g. "restaurantCategoryTheme".
    /// </summary>
    public string GetLocalizedName()
    {
        return LocalizationMediator.Localize("restaurantCategory" + name);
    }
}
