// Stand-in for UnityEngine.EventSystems.UIBehaviour: the base of UI components (whose objects get a RectTransform).
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of every UI component. An object carrying one has a RectTransform as its transform.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
