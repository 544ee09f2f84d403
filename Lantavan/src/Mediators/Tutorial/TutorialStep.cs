namespace Mediators.Tutorial
{
    using System;

    /// <summary>
    /// One step of a TutorialSet: it waits for its GamePosition, then runs its action only if
    /// IsReady returns true.
    /// </summary>
    public class TutorialStep
    {
        public GamePosition GamePosition;
        public Func<bool> IsReady;
        public Action action;
    }
}
