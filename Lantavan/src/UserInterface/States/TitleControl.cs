using UserInterface.System;

namespace UserInterface.States
{
    /// <summary>
    /// Control of the title screen.
    /// </summary>
    public class TitleControl : UiControl
    {
        private void Start()
        {
            Mediators.Tutorial.TutorialMediator.CheckForStep(Mediators.Tutorial.GamePosition.Title);
        }

        /// <summary>
        /// Tap anywhere on the title: go to the landing screen.
        /// </summary>
        public void TapStart()
        {
            StateMachine.LoadNewState(new LandingState());
        }
    }
}
