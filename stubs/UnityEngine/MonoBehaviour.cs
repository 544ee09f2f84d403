// Stand-in for UnityEngine.MonoBehaviour: the base of game scripts (magic methods and coroutines).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The base of game scripts. The engine calls their Awake, Start, Update, OnEnable, OnDisable, OnDestroy and
    /// OnGUI by name; coroutines run while the object is active and end when it is deactivated or destroyed.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public MonoBehaviour()
        {
        }

        #region Coroutines

        /// <summary>
        /// Starts a coroutine, running it to its first yield before returning.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        /// <summary>
        /// Starts the coroutine method of that name (any visibility, no parameters).
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = null;
            for (System.Type t = GetType(); t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            }
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Begin((IEnumerator)method.Invoke(this, null), methodName);
        }

        /// <summary>
        /// Stops the coroutine started with this IEnumerator.
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(this, routine);
        }

        /// <summary>
        /// Stops the coroutine.
        /// </summary>
        public void StopCoroutine(Coroutine routine)
        {
            Coroutines.Stop(routine);
        }

        /// <summary>
        /// Stops the coroutines started by that method name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(this, methodName);
        }

        private Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (Owner is null || !Owner.IsLive || !Owner.activeInHierarchy || Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine, methodName);
        }

        #endregion
    }
}
