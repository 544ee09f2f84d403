// Stand-in for UnityEngine.UI.ContentSizeFitter: sizes a UI object to its content (no layout is computed here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Sizes its object to fit its content.
    /// </summary>
    public class ContentSizeFitter : UIBehaviour
    {
    }
}
