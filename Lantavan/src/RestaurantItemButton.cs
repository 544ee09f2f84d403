using UnityEngine;
using UnityEngine.UI;
using Purchasing;

/// <summary>
/// One item of the restaurant's item list. A tap on an owned item places it; otherwise the first tap
/// previews the item in the restaurant and a tap on the previewed item buys it with coins.
/// </summary>
public class RestaurantItemButton : MonoBehaviour
{
    /// <summary>
    /// While true, item buttons do not buy.
    /// </summary>
    public static bool LockButtons;

    private static RestaurantItemButton _previewed;

    [SerializeField]
    private Text _label;

    private RestaurantProduct _product;

    public void Init(RestaurantProduct product)
    {
        _product = product;
        Currency currency = product.GetDefaultCurrency();
        _label.text = product.GetDisplayName() + " " + (product.IsPurchasable(currency) ? product.GetPrice(currency) : string.Empty);
    }

    public void TapItem()
    {
        if (_product.IsPurchased())
        {
            RestaurantEditor.Equip(_product);
            return;
        }

        if (_previewed != this)
        {
            _previewed = this;
            RestaurantEditor.Preview(_product);
            return;
        }

        if (LockButtons)
        {
            return;
        }
        RestaurantEditor.Purchase(_product);
    }
}
