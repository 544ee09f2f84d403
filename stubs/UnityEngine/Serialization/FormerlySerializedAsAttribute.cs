// Stand-in for UnityEngine.Serialization.FormerlySerializedAsAttribute: an older name of a serialized field.
using System;

namespace UnityEngine.Serialization
{
    /// <summary>
    /// The field was saved under this name before; a prefab line with the old name still sets it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        internal readonly string OldName;

        public FormerlySerializedAsAttribute(string oldName)
        {
            OldName = oldName;
        }
    }
}
