// Stand-in for UnityEngine.RectTransform: the transform of UI objects (a rectangle laid out in its parent).
namespace UnityEngine
{
    /// <summary>
    /// The Transform of a UI object. Anchors and pivot sit in the middle of the parent, so the anchored position
    /// is the local position's x and y. Nothing lays out here, so the size stays as it was made.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// The rectangle's size (relative to its anchors).
        /// </summary>
        internal Vector2 SizeDelta;

        internal RectTransform()
        {
        }

        /// <summary>
        /// The size of the rectangle relative to its anchors.
        /// </summary>
        public Vector2 sizeDelta
        {
            get { return SizeDelta; }
            set { SizeDelta = value; }
        }

        /// <summary>
        /// The position of the pivot relative to the anchors.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
