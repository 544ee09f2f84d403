using Purchasing;
using UserInterface.System;

/// <summary>
/// Confirms the purchase of a deal; its control is DealConfirmationControl.
/// </summary>
public class DealConfirmationPopup : Popup
{
    public DealConfirmationPopup(GroupedProduct deal)
    {
        Deal = deal;
    }

    public GroupedProduct Deal { get; private set; }

    protected override string UiToLoad
    {
        get { return "Ui_DealConfirmation"; }
    }
}
