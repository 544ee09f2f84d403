// Stand-in for UnityEngine.EventSystems.PointerEventData: the data of a pointer event (no members read).
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Data of a pointer event.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
    }
}
