// Stand-in for UnityEngine.RequireComponent: a component type that AddComponent adds first when it is missing.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The component needs another component on its object; AddComponent adds that one first if absent.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type Required;

        public RequireComponent(Type requiredComponent)
        {
            Required = requiredComponent;
        }
    }
}
