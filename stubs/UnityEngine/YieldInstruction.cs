// Stand-in for UnityEngine.YieldInstruction: the base of the values a coroutine yields to wait.
namespace UnityEngine
{
    /// <summary>
    /// Something a coroutine can yield to wait on.
    /// </summary>
    public class YieldInstruction
    {
    }
}
