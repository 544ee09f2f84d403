// Stand-in for UnityEngine.EventSystems.BaseEventData: the base of event-system event data.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Data of an event-system event.
    /// </summary>
    public class BaseEventData
    {
    }
}
