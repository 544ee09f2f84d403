using UnityEngine;
using UnityEngine.UI;
using Purchasing;
using LANTAVAN.Localization;

/// <summary>
/// Control of the booster purchase popup: the booster's icon, name and description, one button per pack
/// (named after the product id). A bought pack runs the popup's callback and closes; too few diamonds
/// opens the diamond store.
/// </summary>
public class BoosterPurchaseControl : AnimatedPopupControl
{
    [SerializeField]
    private Image _icon;

    [SerializeField]
    private Text _nameText;

    [SerializeField]
    private Text _descriptionText;

    [SerializeField]
    private RectTransform _packs;

    public override void BeginPopup()
    {
        base.BeginPopup();

        BoosterPurchasePopup popup = GetPopup<BoosterPurchasePopup>();
        _icon.sprite = popup.Icon;
        _nameText.text = LocalizationMediator.Localize(popup.NameTag);
        _descriptionText.text = LocalizationMediator.Localize(popup.DescriptionTag);

        foreach (StoreProduct product in popup.Products)
        {
            StoreProduct pack = product;
            string label = pack.GetDisplayName() + " " + pack.GetPrice(pack.GetDefaultCurrency());
            PopupButton.Create(_packs, pack.Id, label, () => Buy(popup, pack));
        }
    }

    private void Buy(BoosterPurchasePopup popup, StoreProduct pack)
    {
        Store.Purchase(pack, (result, receipt) =>
        {
            if (result == PurchaseResult.Success)
            {
                if (popup.OnPurchased != null)
                {
                    popup.OnPurchased();
                }
                Close();
            }
            else if (result == PurchaseResult.CantAfford)
            {
                UserInterface.System.PopupMachine.Spawn(new DiamondStorePopup(pack.Price(Currency.Premium)), true);
            }
            else
            {
                ProductList.PurchaseResultPopup(result, receipt);
            }
        });
    }
}
