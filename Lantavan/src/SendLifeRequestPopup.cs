using UserInterface.System;

/// <summary>
/// Asks friends for lives; its control is SendLifeRequestControl.
/// </summary>
public class SendLifeRequestPopup : Popup
{
    protected override string UiToLoad
    {
        get { return "Ui_SendLifeRequest"; }
    }
}
