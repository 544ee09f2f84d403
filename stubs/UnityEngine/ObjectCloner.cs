// The stand-in's copier behind Object.Instantiate (the engine's object cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject hierarchy: every object, transform and component. Game components get their serialized
    /// fields copied (other fields keep what their constructor gave them); engine components get all their plain
    /// fields. References to objects inside the copied hierarchy are pointed at the copies.
    /// </summary>
    internal static class ObjectCloner
    {
        private const BindingFlags Declared =
            BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private const int MaxDepth = 10;

        /// <summary>
        /// Instantiate: a live copy (the copy's component when given a component), placed at the root of the scene.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source is null && original is Component component)
            {
                source = component.gameObject;
            }
            if (source is null)
            {
                Object asset = original.CloneAsset();
                asset.name = original.name + "(Clone)";
                return asset;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyHierarchy(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
            }
            if (rotation.HasValue)
            {
                copy.transform.rotation = rotation.Value;
            }
            Scene.Activate(copy);
            return map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false, source.transform is RectTransform);
            copy.SetActiveRaw(source.activeSelf);
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocal(source.transform);
            if (source.transform is RectTransform rect)
            {
                ((RectTransform)copy.transform).SizeDelta = rect.SizeDelta;
            }
            if (!(parent is null))
            {
                copy.transform.AttachTo(parent.transform);
            }
            foreach (Component component in source.Components)
            {
                if (component is Transform || component.Destroyed)
                {
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(made);
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)made).enabled = behaviour.enabled;
                }
                map[component] = made;
            }
            foreach (Transform child in source.transform.Children)
            {
                CopyHierarchy(child.gameObject, copy, map);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component);
                t = t.BaseType)
            {
                bool script = SerializedFields.IsScript(t);
                foreach (FieldInfo field in t.GetFields(Declared))
                {
                    if (field.IsInitOnly || field.IsLiteral || (script && !SerializedFields.IsSerialized(field)))
                    {
                        continue;
                    }
                    object value;
                    if (CopyValue(field.GetValue(from), map, 0, out value))
                    {
                        field.SetValue(to, value);
                    }
                }
            }
        }

        /// <summary>
        /// The copy of a field value; false if such a value is not copied (it is not serialized).
        /// </summary>
        private static bool CopyValue(object value, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            // A null field stays null in this stub; Unity's serializer instead gives a serialized
            // string field an empty string and a serialized array, list or serializable-class
            // field a new empty value.
            if (value == null || value is string)
            {
                return true;
            }
            if (value is Object unityObject)
            {
                Object mapped;
                if (map.TryGetValue(unityObject, out mapped))
                {
                    copy = mapped;
                }
                return true;
            }
            Type type = value.GetType();
            if (type.IsValueType)
            {
                return true;
            }
            if (value is Array array)
            {
                Array made = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object element;
                    made.SetValue(CopyValue(array.GetValue(i), map, depth + 1, out element) ? element : array.GetValue(i), i);
                }
                copy = made;
                return true;
            }
            // Any List<> is rebuilt here, even one whose element type Unity does not serialize and
            // would leave out of the copy.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object element;
                    list.Add(CopyValue(item, map, depth + 1, out element) ? element : item);
                }
                copy = list;
                return true;
            }
            if (depth < MaxDepth && SerializedFields.IsSerializableClass(type))
            {
                // The copy is made as the runtime type of the value, so a derived instance stays
                // derived in this stub, unlike Unity, which without SerializeReference copies such
                // a field as its declared type.
                object made = Activator.CreateInstance(type, true);
                bool script = SerializedFields.IsScript(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(Declared))
                    {
                        if (field.IsInitOnly || field.IsLiteral || (script && !SerializedFields.IsSerialized(field)))
                        {
                            continue;
                        }
                        object inner;
                        if (CopyValue(field.GetValue(value), map, depth + 1, out inner))
                        {
                            field.SetValue(made, inner);
                        }
                    }
                }
                copy = made;
                return true;
            }
            return false;
        }
    }
}
