// Stand-in for UnityEngine.WaitForEndOfFrame: a coroutine wait until the end of the current frame.
namespace UnityEngine
{
    /// <summary>
    /// Yielded by a coroutine to resume at the end of the frame, after OnGUI.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
        public WaitForEndOfFrame()
        {
        }
    }
}
