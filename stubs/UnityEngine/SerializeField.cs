// Stand-in for UnityEngine.SerializeField: marks a non-public field as saved with its component.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A non-public field that is serialized (set from prefabs, copied by Instantiate).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
