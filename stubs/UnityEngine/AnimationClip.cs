// Stand-in for UnityEngine.AnimationClip: an animation asset, known here by its length.
namespace UnityEngine
{
    /// <summary>
    /// An animation asset.
    /// </summary>
    public class AnimationClip : Object
    {
        /// <summary>
        /// Length of a clip whose length is not otherwise known, in seconds.
        /// </summary>
        internal const float DefaultLength = 0.5f;

        /// <summary>
        /// Length in seconds.
        /// </summary>
        public float length { get; internal set; } = DefaultLength;
    }
}
