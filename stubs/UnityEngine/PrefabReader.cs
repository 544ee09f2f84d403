// The stand-in's reader of the text prefab format (the engine's prefab importer).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Reads a text prefab into a template GameObject (not live; every object has a RectTransform). One directive a
    /// line, <c>#</c> comments, indentation nests: a full type name adds that component to the current object;
    /// <c>field = value</c> sets a field of the component above it (number, bool, enum name, string, <c>[N]</c> an
    /// array of N blank placeholders, <c>[a, b]</c> an array of those values, <c>@Name</c> another resource,
    /// <c>/A/B</c> the object at that path from this prefab's root, or its component of the field's type);
    /// <c>/Name</c> starts a child object whose lines are indented under it. Null serialized fields are then given
    /// placeholders, except those set to <c>null</c>. A Vector2 is written <c>x, y</c>; the line
    /// <c>UnityEngine.RectTransform</c> names the object's own, whose properties (anchoredPosition, sizeDelta) can be set.
    /// </summary>
    internal static class PrefabReader
    {
        private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        /// <summary>
        /// One open level of nesting: an object, or a component of it.
        /// </summary>
        private sealed class Level
        {
            public int Indent;
            public GameObject Object;
            public Component Component;
        }

        /// <summary>
        /// The template described by the text.
        /// </summary>
        internal static GameObject Read(string name, string text)
        {
            GameObject root = new GameObject(name, false, true);
            List<Level> stack = new List<Level> { new Level { Indent = -1, Object = root } };
            List<Action> pathFields = new List<Action>();
            HashSet<Tuple<Component, FieldInfo>> keepNull = new HashSet<Tuple<Component, FieldInfo>>();
            string[] lines = text.Replace("\r", "").Split('\n');
            for (int number = 1; number <= lines.Length; number++)
            {
                string raw = lines[number - 1].Replace("\t", "    ");
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                int indent = raw.Length - raw.TrimStart().Length;
                while (stack[stack.Count - 1].Indent >= indent)
                {
                    stack.RemoveAt(stack.Count - 1);
                }
                Level top = stack[stack.Count - 1];
                if (line.StartsWith("/"))
                {
                    GameObject child = SerializedFields.NewChild(top.Object, line.Substring(1).Trim());
                    stack.Add(new Level { Indent = indent, Object = child });
                }
                else if (line.Contains("="))
                {
                    int equals = line.IndexOf('=');
                    SetField(root, top.Component, line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim(),
                        name, number, pathFields, keepNull);
                }
                else
                {
                    Type type = FindType(line);
                    Component component = null;
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                    {
                        Debug.LogWarning("Prefab " + name + " line " + number + ": no component type " + line);
                    }
                    else
                    {
                        component = top.Object.GetComponent(type) ?? top.Object.AddComponent(type);
                    }
                    stack.Add(new Level { Indent = indent, Object = top.Object, Component = component });
                }
            }
            foreach (Action setPathField in pathFields)
            {
                setPathField();
            }
            SerializedFields.FillPlaceholders(root, keepNull);
            return root;
        }

        #region Fields

        private static void SetField(GameObject root, Component component, string fieldName, string text, string prefab,
            int number, List<Action> pathFields, HashSet<Tuple<Component, FieldInfo>> keepNull)
        {
            if (component is null)
            {
                Debug.LogWarning("Prefab " + prefab + " line " + number + ": " + fieldName + " is not under a component");
                return;
            }
            Type owner = component.GetType();
            FieldInfo field = SerializedFields.Find(owner, fieldName);
            PropertyInfo property = field == null ? owner.GetProperty(fieldName) : null;
            Type type = field != null ? field.FieldType : property != null && property.CanWrite ? property.PropertyType : null;
            if (type == null)
            {
                Debug.LogWarning("Prefab " + prefab + " line " + number + ": " + owner.FullName + " has no field " + fieldName);
                return;
            }
            if (text == "null" && field != null)
            {
                // A reference the game sets at run time: it stays empty (no placeholder).
                keepNull.Add(Tuple.Create(component, field));
                return;
            }
            if (text.StartsWith("/"))
            {
                pathFields.Add(() => Assign(component, field, property, ByPath(root, text, type, prefab, number)));
                return;
            }
            object value;
            try
            {
                value = Parse(text, type, component, fieldName);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException
                || e is OverflowException)
            {
                Debug.LogWarning("Prefab " + prefab + " line " + number + ": cannot read " + text + " as " + type.Name);
                return;
            }
            Assign(component, field, property, value);
        }

        private static void Assign(Component component, FieldInfo field, PropertyInfo property, object value)
        {
            if (field != null)
            {
                field.SetValue(component, value);
            }
            else
            {
                property.SetValue(component, value);
            }
        }

        /// <summary>
        /// The object at the path from the root (child names joined by '/'), or its Transform or component of the
        /// type; null (with a warning) if there is none.
        /// </summary>
        private static object ByPath(GameObject root, string path, Type type, string prefab, int number)
        {
            GameObject current = root;
            foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                GameObject next = null;
                foreach (Transform child in current.transform.Children)
                {
                    if (child.gameObject.name == part.Trim())
                    {
                        next = child.gameObject;
                        break;
                    }
                }
                if (next is null)
                {
                    Debug.LogWarning("Prefab " + prefab + " line " + number + ": no object " + path);
                    return null;
                }
                current = next;
            }
            if (type == typeof(GameObject))
            {
                return current;
            }
            Component found = current.GetComponent(type);
            if (found is null)
            {
                Debug.LogWarning("Prefab " + prefab + " line " + number + ": " + path + " has no " + type.Name);
            }
            return found;
        }

        private static object Parse(string text, Type type, Component component, string fieldName)
        {
            if (text.StartsWith("@"))
            {
                return Resources.Load(text.Substring(1).Trim(), type);
            }
            if (text.StartsWith("[") && text.EndsWith("]"))
            {
                string inside = text.Substring(1, text.Length - 2).Trim();
                int count;
                if (int.TryParse(inside, NumberStyles.Integer, CultureInfo.InvariantCulture, out count))
                {
                    return Placeholders(type, count, component, fieldName);
                }
                return List(inside, type, component, fieldName);
            }
            if (type == typeof(string))
            {
                return text;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(text);
            }
            if (type == typeof(Vector2))
            {
                string[] xy = text.Split(',');
                return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An array (or list) of the comma-separated values, e.g. <c>[Dish_Soup, Dish_Pasta]</c>.
        /// </summary>
        private static object List(string inside, Type type, Component component, string fieldName)
        {
            bool isList = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            Type element = isList ? type.GetGenericArguments()[0] : type.GetElementType();
            string[] parts = inside.Length == 0 ? new string[0] : inside.Split(',');
            IList items = isList ? (IList)Activator.CreateInstance(type) : Array.CreateInstance(element, parts.Length);
            for (int i = 0; i < parts.Length; i++)
            {
                object item = Parse(parts[i].Trim(), element, component, fieldName);
                if (isList)
                {
                    items.Add(item);
                }
                else
                {
                    items[i] = item;
                }
            }
            return items;
        }

        /// <summary>
        /// An array (or list) of count blank placeholders: components and GameObjects on new children named
        /// <c>field[i]</c>, blank assets, empty strings, new serializable instances, default values.
        /// </summary>
        private static object Placeholders(Type type, int count, Component component, string fieldName)
        {
            bool isList = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            Type element = isList ? type.GetGenericArguments()[0] : type.GetElementType();
            IList items = isList ? (IList)Activator.CreateInstance(type) : Array.CreateInstance(element, count);
            for (int i = 0; i < count; i++)
            {
                string childName = fieldName + "[" + i + "]";
                object item;
                if (element == typeof(GameObject))
                {
                    item = SerializedFields.NewChild(component.gameObject, childName);
                }
                else if (typeof(Transform).IsAssignableFrom(element))
                {
                    item = SerializedFields.NewChild(component.gameObject, childName).transform;
                }
                else if (typeof(Component).IsAssignableFrom(element))
                {
                    item = element.IsAbstract ? null
                        : SerializedFields.NewChild(component.gameObject, childName).AddComponent(element);
                }
                else if (typeof(Object).IsAssignableFrom(element))
                {
                    item = SerializedFields.BlankAsset(element, childName);
                }
                else if (element == typeof(string))
                {
                    item = "";
                }
                else if (element.IsValueType)
                {
                    item = Activator.CreateInstance(element);
                }
                else
                {
                    item = SerializedFields.IsSerializableClass(element) ? Activator.CreateInstance(element, true) : null;
                }
                if (isList)
                {
                    items.Add(item);
                }
                else
                {
                    items[i] = item;
                }
            }
            return items;
        }

        #endregion

        /// <summary>
        /// The type with that full name in any loaded assembly, or null.
        /// </summary>
        private static Type FindType(string fullName)
        {
            Type found;
            if (_types.TryGetValue(fullName, out found) && found != null)
            {
                return found;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                found = assembly.GetType(fullName);
                if (found != null)
                {
                    break;
                }
            }
            _types[fullName] = found;
            return found;
        }
    }
}
