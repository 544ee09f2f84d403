// Stand-in for UnityEngine.Material: a renderer's surface settings, known here only by name.
namespace UnityEngine
{
    /// <summary>
    /// A material asset.
    /// </summary>
    public class Material : Object
    {
        /// <summary>
        /// A blank material.
        /// </summary>
        internal Material()
        {
        }
    }
}
