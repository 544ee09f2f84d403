// Stand-in for UnityEngine.EventSystems.IPointerUpHandler: receives the pointer up event of a UI object.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Receives the pointer up event.
    /// </summary>
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
