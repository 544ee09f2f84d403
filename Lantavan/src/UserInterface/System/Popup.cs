using UnityEngine;

namespace UserInterface.System
{
    /// <summary>
    /// Describes one popup: the UI prefab to load and the data its control reads. PopupMachine spawns the
    /// prefab, links its AnimatedPopupControl to this popup and calls BeginPopup.
    /// </summary>
    public abstract class Popup
    {
        /// <summary>
        /// The name of the popup's UI prefab in Resources.
        /// </summary>
        protected abstract string UiToLoad { get; }

        internal string UiName
        {
            get { return UiToLoad; }
        }

        /// <summary>
        /// The spawned UI; null until the popup shows.
        /// </summary>
        internal GameObject Ui { get; set; }

        internal AnimatedPopupControl Control { get; set; }

        /// <summary>
        /// The control of the spawned UI, or null when the popup has not shown or the control is not a T.
        /// </summary>
        protected T GetControl<T>() where T : class
        {
            return Control as T;
        }

        /// <summary>
        /// Removes the popup and its UI at once, with no close animation.
        /// </summary>
        public void Destroy()
        {
            PopupMachine.Remove(this);
            if (Ui != null)
            {
                Object.Destroy(Ui);
            }
        }
    }
}
