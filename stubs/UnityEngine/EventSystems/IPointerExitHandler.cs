// Stand-in for UnityEngine.EventSystems.IPointerExitHandler: receives the pointer exit event of a UI object.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Receives the pointer exit event.
    /// </summary>
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
