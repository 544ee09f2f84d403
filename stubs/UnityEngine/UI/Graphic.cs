// Stand-in for UnityEngine.UI.Graphic: the base of visible UI elements (colour, raycast target, RectTransform).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A visible UI element.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        /// <summary>
        /// Tint of the element.
        /// </summary>
        public Color color { get; set; } = Color.white;

        /// <summary>
        /// Whether the element catches pointer events.
        /// </summary>
        public bool raycastTarget { get; set; } = true;

        /// <summary>
        /// The element's transform.
        /// </summary>
        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}
