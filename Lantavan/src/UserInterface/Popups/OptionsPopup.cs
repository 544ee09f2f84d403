using UserInterface.System;

namespace UserInterface.Popups
{
    /// <summary>
    /// The options popup; its control is OptionsControl.
    /// </summary>
    public class OptionsPopup : Popup
    {
        /// <summary>
        /// Shows the home button; false in a match.
        /// </summary>
        public bool showLanding;

        public OptionsPopup(bool showLanding)
        {
            this.showLanding = showLanding;
        }

        protected override string UiToLoad
        {
            get { return "Ui_Options"; }
        }
    }
}
