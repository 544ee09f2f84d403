using UnityEngine;

namespace UserInterface.System
{
    /// <summary>
    /// Base of the state controls: the component at the root of a state's UI prefab.
    /// </summary>
    public class UiControl : MonoBehaviour
    {
        /// <summary>
        /// The state that loaded this control; set right after the UI is instantiated.
        /// </summary>
        internal IState Owner { get; set; }

        /// <summary>
        /// The state that owns this control, or null when it is not a T.
        /// </summary>
        protected T GetState<T>() where T : class
        {
            return Owner as T;
        }
    }
}
