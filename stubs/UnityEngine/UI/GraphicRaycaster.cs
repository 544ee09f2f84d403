// Stand-in for UnityEngine.UI.GraphicRaycaster: finds the canvas graphics under the pointer.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// The raycaster of a canvas.
    /// </summary>
    public class GraphicRaycaster : BaseRaycaster
    {
        /// <summary>
        /// The camera that renders the canvas: none, since the UI is an overlay canvas.
        /// </summary>
        public Camera eventCamera
        {
            get { return null; }
        }
    }
}
