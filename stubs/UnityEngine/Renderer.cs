// Stand-in for UnityEngine.Renderer: the base of components that draw an object (nothing is drawn here).
namespace UnityEngine
{
    /// <summary>
    /// Draws its object with materials. A Component, not a Behaviour, with its own enabled flag.
    /// </summary>
    public class Renderer : Component
    {
        private Material[] _sharedMaterials = new Material[0];

        /// <summary>
        /// Whether the object is drawn.
        /// </summary>
        public bool enabled { get; set; } = true;

        /// <summary>
        /// The materials used, shared with every renderer that uses them; a copy of the array.
        /// </summary>
        public Material[] sharedMaterials
        {
            get { return (Material[])_sharedMaterials.Clone(); }
            set { _sharedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }
    }
}
