// The stand-in's finder and caller of the engine's by-name script methods (Awake, Start, Update, ...).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Finds a parameterless method by name on a component's type or its bases, private ones included; the most
    /// derived declaration wins. Exceptions thrown by the method are logged and the loop goes on, as in Unity.
    /// </summary>
    internal static class MagicMethods
    {
        internal const string Awake = "Awake";
        internal const string Start = "Start";
        internal const string Update = "Update";
        internal const string OnEnable = "OnEnable";
        internal const string OnDisable = "OnDisable";
        internal const string OnDestroy = "OnDestroy";
        internal const string OnGUI = "OnGUI";

        private const BindingFlags Declared =
            BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// True if the component's type has the method.
        /// </summary>
        internal static bool Has(Component component, string name)
        {
            return Find(component.GetType(), name) != null;
        }

        /// <summary>
        /// Calls the method if the component's type has it.
        /// </summary>
        internal static void Call(Component component, string name)
        {
            MethodInfo method = Find(component.GetType(), name);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>
        /// The most derived parameterless instance method with that name, or null.
        /// </summary>
        internal static MethodInfo Find(Type type, string name)
        {
            MethodInfo found;
            if (_cache.TryGetValue((type, name), out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            _cache[(type, name)] = found;
            return found;
        }
    }
}
