// Stand-in for UnityEngine.EventSystems.IPointerDownHandler: receives the pointer down event of a UI object.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Receives the pointer down event.
    /// </summary>
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
