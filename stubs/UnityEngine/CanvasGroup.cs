// Stand-in for UnityEngine.CanvasGroup: fades and locks a UI subtree as one (state only).
namespace UnityEngine
{
    /// <summary>
    /// Group settings for the UI below this object.
    /// </summary>
    public sealed class CanvasGroup : Behaviour
    {
        /// <summary>
        /// Opacity of the group, 0 to 1.
        /// </summary>
        public float alpha { get; set; } = 1f;

        /// <summary>
        /// Whether the group's controls accept input.
        /// </summary>
        public bool interactable { get; set; } = true;
    }
}
