using UserInterface.System;

/// <summary>
/// The lives popup; its control is GetLifeControl.
/// </summary>
public class GetLifePopup : Popup
{
    protected override string UiToLoad
    {
        get { return "Ui_GetLife"; }
    }
}
