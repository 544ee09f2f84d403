// Stand-in for UnityEngine.GameObject: an object in the scene holding components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// An object in the scene: a Transform plus components. A GameObject made with the constructor is live at once;
    /// prefab templates (from Resources) are not live until instantiated.
    /// </summary>
    public sealed class GameObject : Object
    {
        #region Variables

        /// <summary>
        /// The components in the order they were added; the Transform is first.
        /// </summary>
        internal readonly List<Component> Components = new List<Component>();

        /// <summary>
        /// True once the object is in the scene (false for prefab templates).
        /// </summary>
        internal bool IsLive;

        /// <summary>
        /// True while its destruction runs OnDisable/OnDestroy.
        /// </summary>
        internal bool Dying;

        private Transform _transform;
        private bool _activeSelf = true;

        #endregion

        #region Constructors

        /// <summary>
        /// A new, active, empty object in the scene.
        /// </summary>
        public GameObject(string name)
            : this(name, true, false)
        {
        }

        /// <summary>
        /// A new object: live (in the scene) or a template, with a RectTransform or a plain Transform.
        /// </summary>
        internal GameObject(string name, bool live, bool rect)
        {
            this.name = name;
            _transform = rect ? new RectTransform() : new Transform();
            Attach(_transform);
            if (live)
            {
                IsLive = true;
                Scene.Objects.Add(this);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The object's Transform (a RectTransform for UI objects).
        /// </summary>
        public Transform transform
        {
            get { return _transform; }
        }

        /// <summary>
        /// The object's own active flag.
        /// </summary>
        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        /// <summary>
        /// True if the object and all its parents are active.
        /// </summary>
        public bool activeInHierarchy
        {
            get
            {
                Transform parent = _transform.parent;
                return _activeSelf && !Destroyed && (parent is null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// The object's layer (5 is the UI layer).
        /// </summary>
        public int layer { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a component (after any it requires); on an active object its Awake and OnEnable run before this returns.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// The first component of type T, or null.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component component in Components)
            {
                if (component is T found && !component.Destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// The components of type T on this object and its active children, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            CollectInChildren(this, found);
            return found.ToArray();
        }

        /// <summary>
        /// Activates or deactivates the object; components get OnEnable/OnDisable when that changes whether they run.
        /// </summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            Scene.RefreshHierarchy(this);
        }

        /// <summary>
        /// The first active live object with that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in Scene.Objects)
            {
                if (gameObject.name == name && gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
            }
            return null;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// The first component of the type, or null.
        /// </summary>
        internal Component GetComponent(Type type)
        {
            foreach (Component component in Components)
            {
                if (type.IsInstanceOfType(component) && !component.Destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a component of the type, honouring [RequireComponent]; UI components get a RectTransform.
        /// </summary>
        internal Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform))
                {
                    MakeRectTransform();
                }
                return _transform;
            }
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (require.Required != null && GetComponent(require.Required) == null)
                {
                    AddComponent(require.Required);
                }
            }
            if (IsUiType(type))
            {
                MakeRectTransform();
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            Scene.Refresh(component);
            return component;
        }

        /// <summary>
        /// Attaches a new component without lifecycle calls.
        /// </summary>
        internal void Attach(Component component)
        {
            component.Owner = this;
            Components.Add(component);
        }

        /// <summary>
        /// Sets the active flag without lifecycle calls (for objects that are not live yet).
        /// </summary>
        internal void SetActiveRaw(bool value)
        {
            _activeSelf = value;
        }

        /// <summary>
        /// Replaces a plain Transform by a RectTransform with the same place in the hierarchy.
        /// </summary>
        internal void MakeRectTransform()
        {
            if (_transform is RectTransform)
            {
                return;
            }
            RectTransform rect = new RectTransform();
            rect.Owner = this;
            rect.TakeOver(_transform);
            Components[Components.IndexOf(_transform)] = rect;
            _transform.Destroyed = true;
            _transform = rect;
        }

        private static bool IsUiType(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.Namespace == "UnityEngine.UI" || t.FullName == "UnityEngine.EventSystems.UIBehaviour")
                {
                    return true;
                }
            }
            return false;
        }

        private static void CollectInChildren<T>(GameObject gameObject, List<T> found)
        {
            foreach (Component component in gameObject.Components)
            {
                if (component is T match && !component.Destroyed)
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in gameObject.transform.Children)
            {
                if (child.gameObject.activeSelf)
                {
                    CollectInChildren(child.gameObject, found);
                }
            }
        }

        #endregion
    }
}
