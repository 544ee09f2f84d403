// Stand-in for UnityEngine.UI.Selectable: the base of UI controls that can be switched off.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI control.
    /// </summary>
    public class Selectable : UIBehaviour
    {
        /// <summary>
        /// Whether the control accepts input.
        /// </summary>
        public bool interactable { get; set; } = true;
    }
}
