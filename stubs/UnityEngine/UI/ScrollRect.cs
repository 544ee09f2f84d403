// Stand-in for UnityEngine.UI.ScrollRect: a scrollable UI area (state only).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A scrollable area.
    /// </summary>
    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// Whether the area scrolls vertically.
        /// </summary>
        public bool vertical { get; set; } = true;

        /// <summary>
        /// Scroll position, 0 to 1 on each axis (0,0 is bottom left).
        /// </summary>
        public Vector2 normalizedPosition { get; set; }
    }
}
