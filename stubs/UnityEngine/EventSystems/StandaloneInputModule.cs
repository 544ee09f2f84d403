// Stand-in for UnityEngine.EventSystems.StandaloneInputModule: the event system's mouse/touch input module (presence only).
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Feeds pointer input to the event system; only its presence in the scene is checked.
    /// </summary>
    public class StandaloneInputModule : UIBehaviour
    {
    }
}
