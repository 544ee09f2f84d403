// Stand-in for UnityEngine.WaitForSeconds: a coroutine wait of some seconds of (scaled) game time.
namespace UnityEngine
{
    /// <summary>
    /// Yielded by a coroutine to resume once this many seconds of game time have passed.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
