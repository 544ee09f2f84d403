using System;
using UnityEngine;

namespace UserInterface.System
{
    /// <summary>
    /// Holds the active top-level state and swaps it for the next one.
    /// </summary>
    public static class StateMachine
    {
        /// <summary>
        /// How long the fade of FadeNewState lasts before the new state loads.
        /// </summary>
        private const float _FADE_TIME = 0.3f;

        /// <summary>
        /// Lives as long as the scene; when it is gone (a new run of the engine) the old state is dropped.
        /// </summary>
        private static GameObject _host;

        public static IState State { get; private set; }

        /// <summary>
        /// Fires with the current state just before it ends.
        /// </summary>
        public static event Action<IState> OnStateEnding;

        /// <summary>
        /// Ends the current state (OnStateEnding, then its UI is removed) and begins the new one. Open
        /// popups are left alone.
        /// </summary>
        public static void LoadNewState(IState state)
        {
            if (_host == null)
            {
                _host = new GameObject("StateMachine");
                State = null;
                OnStateEnding = null;
            }

            IState old = State;
            if (old != null)
            {
                if (OnStateEnding != null)
                {
                    OnStateEnding(old);
                }
                old.End();
            }

            State = state;
            state.Begin();
        }

        /// <summary>
        /// The same change as LoadNewState, made once the fade has run.
        /// </summary>
        public static void FadeNewState(IState state)
        {
            Coroutiner.WaitTimeThenAction(() => LoadNewState(state), _FADE_TIME);
        }
    }
}
