using UnityEngine;
using UnityEngine.UI;
using Purchasing;
using LANTAVAN.Localization;

/// <summary>
/// Control of the diamond store: one button per diamond pack (named after the product id), the amount
/// that was missing, and the purchase result.
/// </summary>
public class DiamondStoreControl : AnimatedPopupControl
{
    [SerializeField]
    private Text _requiredText;

    [SerializeField]
    private RectTransform _packs;

    public override void BeginPopup()
    {
        base.BeginPopup();

        int required = GetPopup<DiamondStorePopup>().RequiredAmount;
        _requiredText.text = required > 0 ? string.Format(LocalizationMediator.Localize("diamondStoreRequired"), required) : string.Empty;

        foreach (PremiumCurrencyProduct product in ProductList.DiamondProducts)
        {
            PremiumCurrencyProduct pack = product;
            string label = pack.GetDisplayName() + " " + pack.GetPrice(pack.GetDefaultCurrency());
            PopupButton.Create(_packs, pack.Id, label, () => Buy(pack));
        }
    }

    private void Buy(StoreProduct pack)
    {
        Store.Purchase(pack, (result, receipt) => ProductList.PurchaseResultPopup(result, receipt));
    }
}
