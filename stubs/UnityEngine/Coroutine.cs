// Stand-in for UnityEngine.Coroutine: a handle to a running coroutine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A running coroutine, as returned by StartCoroutine; yield it to wait until it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        #region Variables

        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal readonly string MethodName;

        /// <summary>
        /// Ended or stopped.
        /// </summary>
        internal bool Done;

        /// <summary>
        /// True while the routine's step runs.
        /// </summary>
        internal bool Executing;

        /// <summary>
        /// What the routine waits for, and from which frame / game time it may go on.
        /// </summary>
        internal CoroutineWait Wait;
        internal int ResumeFrame;
        internal double ResumeTime;
        internal Coroutine WaitingOn;

        /// <summary>
        /// The routine started for a yielded IEnumerator; it stops with this one.
        /// </summary>
        internal Coroutine Nested;

        /// <summary>
        /// Routines waiting for this one to end.
        /// </summary>
        internal readonly List<Coroutine> Waiters = new List<Coroutine>();

        #endregion

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Owner = owner;
            Routine = routine;
            MethodName = methodName;
        }
    }
}
