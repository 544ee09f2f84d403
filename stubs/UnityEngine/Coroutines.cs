// The stand-in's coroutine scheduler (the engine's coroutine runner).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Runs coroutines: the first step at once, then each step when its wait is over. <c>null</c> and other values
    /// wait a frame; WaitForSeconds waits game time; WaitForEndOfFrame resumes after OnGUI; a Coroutine or an
    /// IEnumerator is waited for until it ends (an IEnumerator is started as a nested routine).
    /// </summary>
    internal static class Coroutines
    {
        #region Variables

        private const double TimeSlack = 1e-6;

        private static readonly List<Coroutine> _running = new List<Coroutine>();

        /// <summary>
        /// The last frame whose end-of-frame pass has begun; a WaitForEndOfFrame yielded after it waits for the next.
        /// </summary>
        private static int _endOfFramePassed;

        #endregion

        #region Starting and Stopping

        /// <summary>
        /// Starts a routine and runs it to its first yield.
        /// </summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine(owner, routine, methodName);
            _running.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Stops a routine (and the routine it started for a yielded IEnumerator); routines waiting for it go on
        /// next frame. Harmless for one that has ended; a routine may stop itself.
        /// </summary>
        internal static void Stop(Coroutine coroutine)
        {
            if (coroutine == null || coroutine.Done)
            {
                return;
            }
            coroutine.Done = true;
            _running.Remove(coroutine);
            Stop(coroutine.Nested);
            foreach (Coroutine waiter in coroutine.Waiters)
            {
                if (!waiter.Done && waiter.WaitingOn == coroutine)
                {
                    WaitFrame(waiter);
                }
            }
            coroutine.Waiters.Clear();
        }

        /// <summary>
        /// Stops the owner's routine started with that IEnumerator.
        /// </summary>
        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine coroutine in _running.ToArray())
            {
                if (coroutine.Owner == (object)owner && coroutine.Routine == routine)
                {
                    Stop(coroutine);
                }
            }
        }

        /// <summary>
        /// Stops the owner's routines started by that method name.
        /// </summary>
        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine coroutine in _running.ToArray())
            {
                if (coroutine.Owner == (object)owner && coroutine.MethodName == methodName)
                {
                    Stop(coroutine);
                }
            }
        }

        /// <summary>
        /// Stops every routine of the behaviour.
        /// </summary>
        internal static void StopOwnedBy(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in _running.ToArray())
            {
                if (coroutine.Owner == (object)owner)
                {
                    Stop(coroutine);
                }
            }
        }

        /// <summary>
        /// Stops every routine of the object's behaviours.
        /// </summary>
        internal static void StopOwnedBy(GameObject gameObject)
        {
            foreach (Coroutine coroutine in _running.ToArray())
            {
                if (coroutine.Owner.Owner == (object)gameObject)
                {
                    Stop(coroutine);
                }
            }
        }

        /// <summary>
        /// Drops every routine.
        /// </summary>
        internal static void Clear()
        {
            foreach (Coroutine coroutine in _running)
            {
                coroutine.Done = true;
            }
            _running.Clear();
            _endOfFramePassed = 0;
        }

        #endregion

        #region Frame Passes

        /// <summary>
        /// After Update: resumes the routines waiting a frame or game time.
        /// </summary>
        internal static void RunFramePass()
        {
            int frame = EngineLoop.FrameCount;
            foreach (Coroutine coroutine in _running.ToArray())
            {
                if (coroutine.Done || coroutine.ResumeFrame > frame)
                {
                    continue;
                }
                if (coroutine.Wait == CoroutineWait.NextFrame
                    || (coroutine.Wait == CoroutineWait.Seconds && Time.Exact + TimeSlack >= coroutine.ResumeTime))
                {
                    Step(coroutine);
                }
            }
        }

        /// <summary>
        /// After OnGUI: resumes the routines waiting for the end of this frame.
        /// </summary>
        internal static void RunEndOfFramePass()
        {
            int frame = EngineLoop.FrameCount;
            _endOfFramePassed = frame;
            foreach (Coroutine coroutine in _running.ToArray())
            {
                if (!coroutine.Done && coroutine.Wait == CoroutineWait.EndOfFrame && coroutine.ResumeFrame <= frame)
                {
                    Step(coroutine);
                }
            }
        }

        #endregion

        #region Stepping

        private static void Step(Coroutine coroutine)
        {
            if (coroutine.Done || coroutine.Executing)
            {
                return;
            }
            coroutine.Wait = CoroutineWait.Running;
            coroutine.WaitingOn = null;
            coroutine.Nested = null;
            bool more;
            coroutine.Executing = true;
            try
            {
                more = coroutine.Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            finally
            {
                coroutine.Executing = false;
            }
            if (coroutine.Done)
            {
                return;
            }
            if (!more)
            {
                Finish(coroutine);
                return;
            }
            Schedule(coroutine, coroutine.Routine.Current);
        }

        private static void Schedule(Coroutine coroutine, object yielded)
        {
            int frame = EngineLoop.FrameCount;
            if (yielded is WaitForSeconds seconds)
            {
                coroutine.Wait = CoroutineWait.Seconds;
                coroutine.ResumeFrame = frame + 1;
                coroutine.ResumeTime = Time.Exact + seconds.Seconds;
            }
            else if (yielded is WaitForEndOfFrame)
            {
                coroutine.Wait = CoroutineWait.EndOfFrame;
                coroutine.ResumeFrame = _endOfFramePassed >= frame ? frame + 1 : frame;
            }
            else if (yielded is Coroutine other)
            {
                WaitFor(coroutine, other);
            }
            else if (yielded is IEnumerator routine)
            {
                Coroutine nested = Start(coroutine.Owner, routine, null);
                if (!coroutine.Done)
                {
                    coroutine.Nested = nested;
                    WaitFor(coroutine, nested);
                }
            }
            else
            {
                WaitFrame(coroutine);
            }
        }

        private static void WaitFor(Coroutine coroutine, Coroutine other)
        {
            if (other.Done)
            {
                WaitFrame(coroutine);
                return;
            }
            coroutine.Wait = CoroutineWait.Coroutine;
            coroutine.WaitingOn = other;
            other.Waiters.Add(coroutine);
        }

        private static void WaitFrame(Coroutine coroutine)
        {
            coroutine.Wait = CoroutineWait.NextFrame;
            coroutine.ResumeFrame = EngineLoop.FrameCount + 1;
            coroutine.WaitingOn = null;
        }

        /// <summary>
        /// Ends a routine; the routines waiting for it go on at once.
        /// </summary>
        private static void Finish(Coroutine coroutine)
        {
            coroutine.Done = true;
            _running.Remove(coroutine);
            Coroutine[] waiters = coroutine.Waiters.ToArray();
            coroutine.Waiters.Clear();
            foreach (Coroutine waiter in waiters)
            {
                if (!waiter.Done && waiter.WaitingOn == coroutine)
                {
                    Step(waiter);
                }
            }
        }

        #endregion
    }
}
