namespace UserInterface.System
{
    /// <summary>
    /// One top-level screen of the game. StateMachine shows one state at a time: it calls Begin when the
    /// state becomes current and End when the next state replaces it.
    /// </summary>
    public interface IState
    {
        /// <summary>
        /// Loads the state's UI and starts the state.
        /// </summary>
        void Begin();

        /// <summary>
        /// Removes the state's UI.
        /// </summary>
        void End();
    }
}
