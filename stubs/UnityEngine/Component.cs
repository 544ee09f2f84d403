// Stand-in for UnityEngine.Component: a part attached to a GameObject.
namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject. Made by <see cref="GameObject.AddComponent{T}"/> (or a prefab), never on its own.
    /// </summary>
    public class Component : Object
    {
        #region Variables

        /// <summary>
        /// The object the component is attached to.
        /// </summary>
        internal GameObject Owner;

        /// <summary>
        /// Lifecycle state: Awake has run, Start has run, OnEnable has run without a matching OnDisable.
        /// </summary>
        internal bool Awoken;
        internal bool Started;
        internal bool EnabledFired;

        #endregion

        #region Properties

        /// <summary>
        /// The GameObject this component is attached to.
        /// </summary>
        public GameObject gameObject
        {
            get { return Owner; }
        }

        /// <summary>
        /// The Transform of this component's GameObject.
        /// </summary>
        public Transform transform
        {
            get { return Owner is null ? null : Owner.transform; }
        }

        /// <summary>
        /// Whether the component counts as enabled by itself (only Behaviours can be disabled).
        /// </summary>
        internal virtual bool EnabledSelf
        {
            get { return true; }
        }

        internal override string GetName()
        {
            return Owner is null ? null : Owner.name;
        }

        internal override void SetName(string value)
        {
            if (!(Owner is null))
            {
                Owner.name = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The first component of type T on the same GameObject, or null.
        /// </summary>
        public T GetComponent<T>()
        {
            return Owner.GetComponent<T>();
        }

        /// <summary>
        /// The first component of type T on this GameObject or its parents, nearest first, or null.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        #endregion
    }
}
