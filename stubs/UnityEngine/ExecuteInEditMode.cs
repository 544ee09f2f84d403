// Stand-in for UnityEngine.ExecuteInEditMode: lets a script run in the editor (editor only).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Runs the script in edit mode too; no effect at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
