// Stand-in for UnityEngine.EventSystems.IPointerEnterHandler: receives the pointer enter event of a UI object.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Receives the pointer enter event.
    /// </summary>
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
