using UserInterface.System;

namespace UserInterface.Popups
{
    /// <summary>
    /// The credits, opened from the options.
    /// </summary>
    public class CreditsPopup : Popup
    {
        protected override string UiToLoad
        {
            get { return "Ui_Credits"; }
        }
    }
}
