using System;
using UnityEngine;
using UnityEngine.UI;
using Purchasing;

/// <summary>
/// Control of the deal confirmation: shows the deal and buys it. OnDealPurchased fires after the deal is
/// bought, so listeners refresh their deal icon.
/// </summary>
public class DealConfirmationControl : AnimatedPopupControl
{
    [SerializeField]
    private Text _nameText;

    [SerializeField]
    private Text _priceText;

    public static event Action OnDealPurchased;

    public override void BeginPopup()
    {
        base.BeginPopup();

        GroupedProduct deal = GetPopup<DealConfirmationPopup>().Deal;
        _nameText.text = deal.GetDisplayName();
        _priceText.text = deal.GetPrice(deal.GetDefaultCurrency());
    }

    public void TapBuy()
    {
        Store.Purchase(GetPopup<DealConfirmationPopup>().Deal, (result, receipt) =>
        {
            ProductList.PurchaseResultPopup(result, receipt);
            if (result != PurchaseResult.Success)
            {
                return;
            }

            if (OnDealPurchased != null)
            {
                OnDealPurchased();
            }
            Close();
        });
    }
}
