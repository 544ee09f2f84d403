using UnityEngine;

namespace UserInterface.System
{
    /// <summary>
    /// Shared base of the states: Begin loads the UI prefab named by UiToLoad and links its UiControl to
    /// this state, End destroys it.
    /// </summary>
    public abstract class UiState : IState
    {
        private GameObject _ui;
        private UiControl _control;

        /// <summary>
        /// The name of the state's UI prefab in Resources; null for a state without UI.
        /// </summary>
        protected abstract string UiToLoad { get; }

        /// <summary>
        /// The state's UI control, or null when it is not a T.
        /// </summary>
        public T GetControl<T>() where T : class
        {
            return _control as T;
        }

        public virtual void Begin()
        {
            if (string.IsNullOrEmpty(UiToLoad))
            {
                return;
            }

            // The owner is linked before the control's Start, which runs on the next frame.
            _ui = Object.Instantiate(Resources.Load<GameObject>(UiToLoad));
            _control = _ui.GetComponent<UiControl>();
            if (_control != null)
            {
                _control.Owner = this;
            }
        }

        public virtual void End()
        {
            if (_ui != null)
            {
                Object.Destroy(_ui);
            }
            _ui = null;
            _control = null;
        }
    }
}
