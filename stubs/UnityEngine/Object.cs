// Stand-in for UnityEngine.Object: the base of engine objects; a destroyed object compares equal to null.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The base of every engine object. Once destroyed (at the end of the frame <see cref="Destroy"/> was called in),
    /// an object equals null and converts to false.
    /// </summary>
    public class Object
    {
        #region Variables

        private string _name;

        /// <summary>
        /// Set when the destruction has taken effect.
        /// </summary>
        internal bool Destroyed;

        #endregion

        #region Properties

        /// <summary>
        /// The object's name (for a component, its GameObject's name).
        /// </summary>
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return _name;
        }

        internal virtual void SetName(string value)
        {
            _name = value;
        }

        #endregion

        #region Operators

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Destroyed;
            bool bNull = b is null || b.Destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// False for null and for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object exists)
        {
            return !(exists is null) && !exists.Destroyed;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other is null && Destroyed);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// A copy of the object: a GameObject's whole hierarchy (for a component, the copy's component).
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)ObjectCloner.Clone(original, null, null);
        }

        /// <summary>
        /// A copy of the object placed at a world position and rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return ObjectCloner.Clone(original, position, rotation);
        }

        /// <summary>
        /// Destroys the object at the end of the current frame (OnDisable, then OnDestroy).
        /// </summary>
        public static void Destroy(Object obj)
        {
            Scene.DestroyLater(obj);
        }

        /// <summary>
        /// The old name of <see cref="Destroy"/>.
        /// </summary>
        public static void DestroyObject(Object obj)
        {
            Scene.DestroyLater(obj);
        }

        /// <summary>
        /// Keeps the object across scene loads; there is a single scene here, so nothing to do.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// The first live object of the type on an active GameObject, or null.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            return Scene.FindObjectOfType(type);
        }

        /// <summary>
        /// The first live object of type T on an active GameObject, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Scene.FindObjectOfType(typeof(T)) as T;
        }

        #endregion

        /// <summary>
        /// A field-for-field copy of a plain asset (not a GameObject or component).
        /// </summary>
        internal Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.Destroyed = false;
            return copy;
        }
    }
}
