// Stand-in for UnityEngine.Events.UnityEvent: an editor-wired callback list (nothing is wired without the editor).
namespace UnityEngine.Events
{
    /// <summary>
    /// A parameterless event whose listeners are set in the editor. The stand-in has no editor, so no listener is
    /// ever wired and invoking calls nothing.
    /// </summary>
    public class UnityEvent
    {
        /// <summary>
        /// Calls the wired listeners (none here).
        /// </summary>
        public void Invoke()
        {
        }
    }
}
