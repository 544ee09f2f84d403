// The stand-in's coroutine scheduler: what a waiting coroutine waits for.
namespace UnityEngine
{
    /// <summary>
    /// What a coroutine waits for.
    /// </summary>
    internal enum CoroutineWait
    {
        Running,
        NextFrame,
        Seconds,
        EndOfFrame,
        Coroutine
    }
}
