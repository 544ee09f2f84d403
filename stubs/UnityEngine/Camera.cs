// Stand-in for UnityEngine.Camera: a view onto the scene; only its type is used.
namespace UnityEngine
{
    /// <summary>
    /// A camera.
    /// </summary>
    public sealed class Camera : Behaviour
    {
    }
}
