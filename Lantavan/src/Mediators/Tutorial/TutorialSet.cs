namespace Mediators.Tutorial
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A named, ordered list of steps. The name is the checkpoint key of a linear set, and the level
    /// is the zero-based level index the set belongs to, or -1 for none.
    /// </summary>
    public class TutorialSet
    {
        public string Name { get; private set; }
        public List<TutorialStep> Steps { get; private set; }
        public int Level { get; private set; }
        public ScreenPos ScreenPos { get; private set; }

        private Action _onComplete;
        private Action _onEnd;

        public TutorialSet(string name, List<TutorialStep> steps, int level = -1, Action onComplete = null, ScreenPos screenPos = ScreenPos.None, int extra = 0, Action onEnd = null)
        {
            Name = name;
            Steps = steps;
            Level = level;
            _onComplete = onComplete;
            ScreenPos = screenPos;
            _onEnd = onEnd;
        }

        /// <summary>
        /// Ends the set. The completion action runs only when every step ran; the end action runs
        /// however the set ends.
        /// </summary>
        public void End(bool completed)
        {
            if (completed && _onComplete != null)
            {
                _onComplete();
            }

            if (_onEnd != null)
            {
                _onEnd();
            }
        }
    }
}
