// Stand-in for UnityEngine.Transform: position, rotation, scale and the parent/child hierarchy of an object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Where an object is: local position, rotation (euler angles) and scale relative to its parent, and its
    /// children in order. World values are composed through the parents.
    /// </summary>
    public class Transform : Component
    {
        #region Variables

        /// <summary>
        /// The children, in order.
        /// </summary>
        internal readonly List<Transform> Children = new List<Transform>();

        private Transform _parent;
        private Vector3 _localPosition;
        private Vector3 _localEulerAngles;
        private Vector3 _localScale = new Vector3(1f, 1f, 1f);

        #endregion

        internal Transform()
        {
        }

        #region Properties

        /// <summary>
        /// The parent, or null at the top of the scene.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// The position in the world.
        /// </summary>
        public Vector3 position
        {
            get { return _parent is null ? _localPosition : _parent.ToWorld(_localPosition); }
            set { _localPosition = _parent is null ? value : _parent.ToLocal(value); }
        }

        /// <summary>
        /// The position relative to the parent.
        /// </summary>
        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        /// <summary>
        /// The rotation relative to the parent, in degrees.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return _localEulerAngles; }
            set { _localEulerAngles = value; }
        }

        /// <summary>
        /// The scale relative to the parent.
        /// </summary>
        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        /// <summary>
        /// The rotation in the world.
        /// </summary>
        public Quaternion rotation
        {
            get
            {
                Vector3 euler = WorldEulerAngles;
                return Quaternion.Euler(euler.x, euler.y, euler.z);
            }
            set
            {
                Vector3 euler = value.eulerAngles;
                _localEulerAngles = _parent is null ? euler : euler - _parent.WorldEulerAngles;
            }
        }

        /// <summary>
        /// The number of children.
        /// </summary>
        public int childCount
        {
            get { return Children.Count; }
        }

        private Vector3 WorldEulerAngles
        {
            get { return _parent is null ? _localEulerAngles : _parent.WorldEulerAngles + _localEulerAngles; }
        }

        private Vector3 WorldScale
        {
            get { return _parent is null ? _localScale : Scale(_parent.WorldScale, _localScale); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Turns the object by these euler angles (degrees).
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            _localEulerAngles = _localEulerAngles + eulers;
        }

        /// <summary>
        /// Moves the object under a new parent, keeping its place in the world.
        /// </summary>
        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// Moves the object under a new parent (null: the top of the scene), last among its children. With
        /// worldPositionStays the world position, rotation and scale are kept; otherwise the local ones are.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; !(t is null); t = t._parent)
            {
                if (t == this)
                {
                    Debug.LogError("A transform cannot become a child of itself.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Vector3 worldEuler = WorldEulerAngles;
            Vector3 worldScale = WorldScale;
            Detach();
            AttachTo(parent);
            if (worldPositionStays && !(parent is null))
            {
                position = worldPosition;
                _localEulerAngles = worldEuler - parent.WorldEulerAngles;
                Vector3 parentScale = parent.WorldScale;
                _localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y),
                    Divide(worldScale.z, parentScale.z));
            }
            else if (worldPositionStays)
            {
                _localPosition = worldPosition;
                _localEulerAngles = worldEuler;
                _localScale = worldScale;
            }
            if (!(Owner is null))
            {
                Scene.RefreshHierarchy(Owner);
            }
        }

        /// <summary>
        /// The child at that index.
        /// </summary>
        public Transform GetChild(int index)
        {
            return Children[index];
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Leaves the parent's child list.
        /// </summary>
        internal void Detach()
        {
            if (!(_parent is null))
            {
                _parent.Children.Remove(this);
                _parent = null;
            }
        }

        /// <summary>
        /// Joins the parent's child list, last, without changing local values or running lifecycle calls.
        /// </summary>
        internal void AttachTo(Transform parent)
        {
            _parent = parent;
            if (!(parent is null))
            {
                parent.Children.Add(this);
            }
        }

        /// <summary>
        /// Copies another transform's local values.
        /// </summary>
        internal void CopyLocal(Transform source)
        {
            _localPosition = source._localPosition;
            _localEulerAngles = source._localEulerAngles;
            _localScale = source._localScale;
        }

        /// <summary>
        /// Takes the place of another transform: its local values, its parent slot and its children.
        /// </summary>
        internal void TakeOver(Transform old)
        {
            CopyLocal(old);
            _parent = old._parent;
            if (!(_parent is null))
            {
                _parent.Children[_parent.Children.IndexOf(old)] = this;
            }
            foreach (Transform child in old.Children)
            {
                child._parent = this;
                Children.Add(child);
            }
            old.Children.Clear();
            old._parent = null;
        }

        #endregion

        #region Private Methods

        private Vector3 ToWorld(Vector3 local)
        {
            return position + RotateBy(WorldEulerAngles, Scale(WorldScale, local));
        }

        private Vector3 ToLocal(Vector3 world)
        {
            Vector3 unrotated = UnrotateBy(WorldEulerAngles, world - position);
            Vector3 scale = WorldScale;
            return new Vector3(Divide(unrotated.x, scale.x), Divide(unrotated.y, scale.y), Divide(unrotated.z, scale.z));
        }

        private static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        private static float Divide(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        /// <summary>
        /// Rotates a vector by euler angles the way the engine applies them: z, then x, then y.
        /// </summary>
        private static Vector3 RotateBy(Vector3 euler, Vector3 v)
        {
            v = Around(v, 2, euler.z);
            v = Around(v, 0, euler.x);
            return Around(v, 1, euler.y);
        }

        private static Vector3 UnrotateBy(Vector3 euler, Vector3 v)
        {
            v = Around(v, 1, -euler.y);
            v = Around(v, 0, -euler.x);
            return Around(v, 2, -euler.z);
        }

        private static Vector3 Around(Vector3 v, int axis, float degrees)
        {
            if (degrees == 0f)
            {
                return v;
            }
            double r = degrees * Math.PI / 180.0;
            float c = (float)Math.Cos(r);
            float s = (float)Math.Sin(r);
            switch (axis)
            {
                case 0:
                    return new Vector3(v.x, c * v.y - s * v.z, s * v.y + c * v.z);
                case 1:
                    return new Vector3(c * v.x + s * v.z, v.y, -s * v.x + c * v.z);
                default:
                    return new Vector3(c * v.x - s * v.y, s * v.x + c * v.y, v.z);
            }
        }

        #endregion
    }
}
