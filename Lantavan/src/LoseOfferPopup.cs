/// <summary>
/// The lose offer: a generic popup that also shows the offer's icons and premium price. Its control is
/// LoseOfferControl.
/// </summary>
public class LoseOfferPopup : GenericPopup
{
    public LoseOfferPopup(string titleTag, LoseOfferProduct offer)
        : base(titleTag, "loseOfferBody")
    {
        Offer = offer;
    }

    protected override string UiToLoad
    {
        get { return "Ui_LoseOffer"; }
    }

    public LoseOfferProduct Offer { get; private set; }
}
