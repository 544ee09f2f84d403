// Stand-in for UnityEngine.UI.LayoutGroup: the base of components that lay out their children.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Lays out the children of its object.
    /// </summary>
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
