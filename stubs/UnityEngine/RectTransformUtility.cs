// Stand-in for UnityEngine.RectTransformUtility: screen-to-UI coordinate helpers for an overlay canvas.
namespace UnityEngine
{
    /// <summary>
    /// UI coordinate helpers. The UI is an overlay canvas whose world positions are screen pixels.
    /// </summary>
    public static class RectTransformUtility
    {
        /// <summary>
        /// The screen point relative to the rectangle's pivot (its position). Always succeeds.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 origin = rect.position;
            localPoint = new Vector2(screenPoint.x - origin.x, screenPoint.y - origin.y);
            return true;
        }
    }
}
