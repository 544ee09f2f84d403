using UnityEngine;
using UnityEngine.UI;
using Purchasing;

/// <summary>
/// Control of the lose offer: the generic popup's title, body and buttons, then one icon per item of the
/// offer and its premium price.
/// </summary>
public class LoseOfferControl : GenericPopupControl
{
    [SerializeField]
    private RectTransform _icons;

    [SerializeField]
    private Text _priceText;

    public override void BeginPopup()
    {
        base.BeginPopup();

        LoseOfferProduct offer = GetPopup<LoseOfferPopup>().Offer;
        foreach (GameObject icon in offer.GetIconSet())
        {
            Instantiate(icon).transform.SetParent(_icons, false);
        }
        _priceText.text = offer.GetPrice(Currency.Premium);
    }
}
