// Stand-in for UnityEngine.EventSystems.StandaloneInputModule: the event system's mouse/touch input module, raising pointer events.
using System;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Feeds the pointer to the UI each frame the pointer moves or its button goes down or up. The UI object under
    /// the pointer is the newest active object with a pointer handler whose screen rectangle (its position, plus or
    /// minus half its sizeDelta) holds the point; objects of no size are never under it. That object gets
    /// OnPointerEnter when the pointer comes onto it, OnPointerExit when it leaves and OnPointerDown when the button
    /// goes down over it; the object pressed gets OnPointerUp when the button is released.
    /// </summary>
    public class StandaloneInputModule : UIBehaviour
    {
        private Vector3 _pointer;
        private GameObject _over;
        private GameObject _pressed;

        private void Update()
        {
            Vector3 pointer = Input.mousePosition;
            bool down = Input.GetMouseButtonDown(0);
            bool up = Input.GetMouseButtonUp(0);
            if (!down && !up && pointer.x == _pointer.x && pointer.y == _pointer.y)
            {
                return;
            }
            _pointer = pointer;

            GameObject over = Under(pointer);
            if (over != _over)
            {
                Send<IPointerExitHandler>(_over, handler => handler.OnPointerExit(new PointerEventData()));
                _over = over;
                Send<IPointerEnterHandler>(over, handler => handler.OnPointerEnter(new PointerEventData()));
            }
            if (down)
            {
                _pressed = over;
                Send<IPointerDownHandler>(over, handler => handler.OnPointerDown(new PointerEventData()));
            }
            if (up)
            {
                Send<IPointerUpHandler>(_pressed, handler => handler.OnPointerUp(new PointerEventData()));
                _pressed = null;
            }
        }

        /// <summary>
        /// The newest active object with a pointer handler whose screen rectangle holds the point, or null.
        /// </summary>
        private static GameObject Under(Vector3 point)
        {
            for (int i = Scene.Objects.Count - 1; i >= 0; i--)
            {
                GameObject go = Scene.Objects[i];
                RectTransform rect = go.transform as RectTransform;
                if (rect is null || rect.SizeDelta.x <= 0f || rect.SizeDelta.y <= 0f || !go.activeInHierarchy
                    || go.GetComponent<IEventSystemHandler>() == null)
                {
                    continue;
                }
                Vector3 centre = rect.position;
                if (Math.Abs(point.x - centre.x) <= rect.SizeDelta.x / 2f && Math.Abs(point.y - centre.y) <= rect.SizeDelta.y / 2f)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the handlers of type T among the object's enabled components; nothing when the object is gone.
        /// </summary>
        private static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null)
            {
                return;
            }
            foreach (Component component in go.Components.ToArray())
            {
                Behaviour behaviour = component as Behaviour;
                if (component is T handler && !component.Destroyed && (behaviour is null || behaviour.enabled))
                {
                    call(handler);
                }
            }
        }
    }
}
