// Stand-in for UnityEngine.EventSystems.IEventSystemHandler: the base of event-system handler interfaces.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Marks a component that receives event-system events.
    /// </summary>
    public interface IEventSystemHandler
    {
    }
}
