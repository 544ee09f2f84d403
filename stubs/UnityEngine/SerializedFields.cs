// The stand-in's serialization rules: which fields a component saves, and the editor's placeholder wiring.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Serialized fields are public or [SerializeField], non-static, not readonly and not [NonSerialized].
    /// A prefab's serialized fields that the prefab left null get blank placeholders, as the editor's wiring
    /// would have given them.
    /// </summary>
    internal static class SerializedFields
    {
        private const BindingFlags Declared =
            BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        #region Rules

        /// <summary>
        /// True if the engine would save the field.
        /// </summary>
        internal static bool IsSerialized(FieldInfo field)
        {
            return !field.IsStatic && !field.IsInitOnly && !field.IsLiteral
                && !field.IsDefined(typeof(NonSerializedAttribute), false)
                && (field.IsPublic || field.IsDefined(typeof(SerializeField), false));
        }

        /// <summary>
        /// The serialized fields of a type and its bases, below the engine's script base classes.
        /// </summary>
        internal static List<FieldInfo> Of(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(Declared))
                {
                    if (IsSerialized(field))
                    {
                        fields.Add(field);
                    }
                }
            }
            return fields;
        }

        /// <summary>
        /// The instance field with that name (or that former name) on the type or its bases, or null.
        /// </summary>
        internal static FieldInfo Find(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, Declared);
                if (field != null)
                {
                    return field;
                }
            }
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(Declared))
                {
                    foreach (FormerlySerializedAsAttribute former in field.GetCustomAttributes<FormerlySerializedAsAttribute>())
                    {
                        if (former.OldName == name)
                        {
                            return field;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True for a plain class the engine saves by value: a [Serializable] class of the game, a UnityEvent or
        /// an AnimationCurve.
        /// </summary>
        internal static bool IsSerializableClass(Type type)
        {
            if (!type.IsClass || type.IsAbstract || type.IsArray || typeof(Object).IsAssignableFrom(type)
                || typeof(Delegate).IsAssignableFrom(type) || type == typeof(string))
            {
                return false;
            }
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.FullName == "UnityEngine.Events.UnityEvent" || t.FullName == "UnityEngine.AnimationCurve")
                {
                    return true;
                }
            }
            return type.Assembly != typeof(Object).Assembly && type.IsDefined(typeof(SerializableAttribute), false)
                && (type.Namespace == null || !type.Namespace.StartsWith("System"));
        }

        /// <summary>
        /// True for game (not engine) component types, whose fields follow the serialization rules.
        /// </summary>
        internal static bool IsScript(Type type)
        {
            return type.Assembly != typeof(Object).Assembly;
        }

        #endregion

        #region Placeholders

        /// <summary>
        /// Gives every null serialized field of the game's components in the template a blank placeholder: a
        /// Transform field a new child; another component field the first such component in the hierarchy, else a
        /// new child (named after the field) carrying it; a GameObject field a new empty child; an asset field a
        /// blank asset; UnityEvent/AnimationCurve/[Serializable] fields a new instance; arrays and lists empty;
        /// strings empty.
        /// </summary>
        internal static void FillPlaceholders(GameObject root, ICollection<Tuple<Component, FieldInfo>> keepNull = null)
        {
            List<Component> components = new List<Component>();
            CollectComponents(root, components);
            for (int i = 0; i < components.Count; i++)
            {
                Component component = components[i];
                if (!IsScript(component.GetType()))
                {
                    continue;
                }
                foreach (FieldInfo field in Of(component.GetType()))
                {
                    if (field.GetValue(component) == null && (keepNull == null || !keepNull.Contains(Tuple.Create(component, field))))
                    {
                        object value = Placeholder(root, component, field, components);
                        if (value != null)
                        {
                            field.SetValue(component, value);
                        }
                    }
                }
            }
        }

        private static object Placeholder(GameObject root, Component owner, FieldInfo field, List<Component> components)
        {
            Type type = field.FieldType;
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(type);
            }
            if (type == typeof(string))
            {
                return "";
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return NewChild(owner.gameObject, field.Name).transform;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                Component found = FirstInHierarchy(root, type);
                if (found != null || type.IsAbstract)
                {
                    return found;
                }
                Component made = NewChild(owner.gameObject, field.Name).AddComponent(type);
                components.Add(made);
                return made;
            }
            if (type == typeof(GameObject))
            {
                return NewChild(owner.gameObject, field.Name);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return BlankAsset(type, field.Name);
            }
            if (IsSerializableClass(type))
            {
                return Activator.CreateInstance(type, true);
            }
            return null;
        }

        /// <summary>
        /// A blank asset of the type made through its parameterless constructor, named; null if it has none.
        /// </summary>
        internal static Object BlankAsset(Type type, string name)
        {
            if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// A new child of a template object (not live, with a RectTransform).
        /// </summary>
        internal static GameObject NewChild(GameObject parent, string name)
        {
            GameObject child = new GameObject(name, false, true);
            child.transform.AttachTo(parent.transform);
            return child;
        }

        private static Component FirstInHierarchy(GameObject gameObject, Type type)
        {
            Component found = gameObject.GetComponent(type);
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in gameObject.transform.Children)
            {
                found = FirstInHierarchy(child.gameObject, type);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static void CollectComponents(GameObject gameObject, List<Component> components)
        {
            components.AddRange(gameObject.Components);
            foreach (Transform child in gameObject.transform.Children)
            {
                CollectComponents(child.gameObject, components);
            }
        }

        #endregion
    }
}
