// Stand-in for UnityEngine.HeaderAttribute: an inspector heading above a field (editor only).
using System;

namespace UnityEngine
{
    /// <summary>
    /// An inspector heading; no effect at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
