using UserInterface.System;

namespace UserInterface.States
{
    /// <summary>
    /// The title screen; a tap on it goes to the landing screen.
    /// </summary>
    public class TitleState : UiState
    {
        protected override string UiToLoad
        {
            get { return "Ui_Title"; }
        }
    }
}
