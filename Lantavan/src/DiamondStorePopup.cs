using UserInterface.System;

/// <summary>
/// The premium ("Diamond") store; its control is DiamondStoreControl.
/// </summary>
public class DiamondStorePopup : Popup
{
    public DiamondStorePopup()
    {
    }

    /// <summary>
    /// Opens the store for a premium price the player could not afford.
    /// </summary>
    public DiamondStorePopup(int requiredAmount)
    {
        RequiredAmount = requiredAmount;
    }

    /// <summary>
    /// The premium amount that was missing, or 0 when the store was opened directly.
    /// </summary>
    public int RequiredAmount { get; private set; }

    protected override string UiToLoad
    {
        get { return "Ui_DiamondStore"; }
    }
}
