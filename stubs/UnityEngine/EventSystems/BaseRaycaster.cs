// Stand-in for UnityEngine.EventSystems.BaseRaycaster: the base of components that find UI under the pointer.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Finds what lies under the pointer.
    /// </summary>
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
