// Stand-in for UnityEngine.ContextMenu: an inspector menu entry calling a method (editor only).
using System;

namespace UnityEngine
{
    /// <summary>
    /// An inspector menu entry; no effect at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
