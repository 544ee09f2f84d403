using UserInterface.System;

namespace UserInterface.Popups
{
    /// <summary>
    /// The pre-level popup of a level, with its pre-level boosters; its control is StartLevelControl.
    /// </summary>
    public class StartLevelPopup : Popup
    {
        /// <summary>
        /// The zero-based level to play.
        /// </summary>
        public int level;

        public StartLevelPopup(int level)
        {
            this.level = level;
        }

        protected override string UiToLoad
        {
            get { return "Ui_StartLevel"; }
        }
    }
}
