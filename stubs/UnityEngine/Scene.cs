// The stand-in's scene: the live GameObjects, their components' lifecycle calls and the deferred destroys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the live (scene) GameObjects in creation order and drives the lifecycle of their components:
    /// Awake when the object is first active, OnEnable/OnDisable on real changes, Start before the first Update,
    /// OnDestroy when the end-of-frame destroy takes effect.
    /// </summary>
    internal static class Scene
    {
        #region Variables

        /// <summary>
        /// Every live GameObject, in creation order.
        /// </summary>
        internal static readonly List<GameObject> Objects = new List<GameObject>();

        private static readonly List<Object> _pendingDestroy = new List<Object>();

        #endregion

        #region Lifecycle

        /// <summary>
        /// Makes a template (not live) hierarchy live: registers its objects and runs Awake/OnEnable.
        /// </summary>
        internal static void Activate(GameObject root)
        {
            Register(root);
            RefreshHierarchy(root);
        }

        private static void Register(GameObject gameObject)
        {
            gameObject.IsLive = true;
            Objects.Add(gameObject);
            foreach (Transform child in gameObject.transform.Children.ToArray())
            {
                Register(child.gameObject);
            }
        }

        /// <summary>
        /// Brings a component's Awake/OnEnable/OnDisable state in line with its object and its enabled flag.
        /// </summary>
        internal static void Refresh(Component component)
        {
            GameObject owner = component.Owner;
            if (owner is null || !owner.IsLive || owner.Dying || component.Destroyed)
            {
                return;
            }
            if (!component.Awoken && owner.activeInHierarchy)
            {
                component.Awoken = true;
                MagicMethods.Call(component, MagicMethods.Awake);
            }
            bool want = component.Awoken && !owner.Dying && !component.Destroyed
                && owner.activeInHierarchy && component.EnabledSelf;
            if (want && !component.EnabledFired)
            {
                component.EnabledFired = true;
                MagicMethods.Call(component, MagicMethods.OnEnable);
            }
            else if (!want && component.EnabledFired)
            {
                component.EnabledFired = false;
                MagicMethods.Call(component, MagicMethods.OnDisable);
            }
        }

        /// <summary>
        /// Refreshes every component of the object and its children; an object that is no longer active in the
        /// hierarchy loses its coroutines.
        /// </summary>
        internal static void RefreshHierarchy(GameObject gameObject)
        {
            if (!gameObject.IsLive || gameObject.Destroyed)
            {
                return;
            }
            foreach (Component component in gameObject.Components.ToArray())
            {
                Refresh(component);
            }
            if (!gameObject.activeInHierarchy)
            {
                Coroutines.StopOwnedBy(gameObject);
            }
            foreach (Transform child in gameObject.transform.Children.ToArray())
            {
                RefreshHierarchy(child.gameObject);
            }
        }

        /// <summary>
        /// Runs Start for every enabled component that has not started yet (also those created by a Start).
        /// </summary>
        internal static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component component in LiveComponents())
                {
                    if (component.EnabledFired && !component.Started && !component.Destroyed)
                    {
                        component.Started = true;
                        any = true;
                        MagicMethods.Call(component, MagicMethods.Start);
                    }
                }
            }
        }

        /// <summary>
        /// Calls a frame method (Update, OnGUI) on every enabled component; Update only after Start.
        /// </summary>
        internal static void RunEach(string method, bool needsStart)
        {
            foreach (Component component in LiveComponents())
            {
                if (component.EnabledFired && !component.Destroyed && (component.Started || !needsStart)
                    && component.Owner.activeInHierarchy)
                {
                    if (MagicMethods.Has(component, method))
                    {
                        MagicMethods.Call(component, method);
                    }
                }
            }
        }

        private static List<Component> LiveComponents()
        {
            List<Component> all = new List<Component>();
            foreach (GameObject gameObject in Objects.ToArray())
            {
                if (!gameObject.Destroyed && gameObject.activeInHierarchy)
                {
                    all.AddRange(gameObject.Components);
                }
            }
            return all;
        }

        #endregion

        #region Finding

        /// <summary>
        /// The first GameObject or component of the type on a live, active object.
        /// </summary>
        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject gameObject in Objects)
            {
                if (gameObject.Destroyed || !gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(gameObject))
                {
                    return gameObject;
                }
                foreach (Component component in gameObject.Components)
                {
                    if (type.IsInstanceOfType(component) && !component.Destroyed)
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        #endregion

        #region Destroying

        /// <summary>
        /// Queues the object to be destroyed at the end of the frame.
        /// </summary>
        internal static void DestroyLater(Object obj)
        {
            if (obj is null || obj.Destroyed || _pendingDestroy.Contains(obj))
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
                return;
            }
            _pendingDestroy.Add(obj);
        }

        /// <summary>
        /// Destroys everything queued, including what OnDestroy queues meanwhile.
        /// </summary>
        internal static void DestroyPending()
        {
            while (_pendingDestroy.Count > 0)
            {
                Object[] batch = _pendingDestroy.ToArray();
                _pendingDestroy.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        /// <summary>
        /// Destroys at once: OnDisable, then OnDestroy, on the object and its children; then it equals null.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.Destroyed)
            {
                return;
            }
            GameObject gameObject = obj as GameObject;
            Component component = obj as Component;
            if (!(gameObject is null))
            {
                List<GameObject> all = new List<GameObject>();
                Collect(gameObject, all);
                foreach (GameObject each in all)
                {
                    each.Dying = true;
                }
                foreach (GameObject each in all)
                {
                    foreach (Component part in each.Components.ToArray())
                    {
                        Disable(part);
                    }
                }
                foreach (GameObject each in all)
                {
                    foreach (Component part in each.Components.ToArray())
                    {
                        if (part.Awoken && !part.Destroyed)
                        {
                            MagicMethods.Call(part, MagicMethods.OnDestroy);
                        }
                    }
                }
                foreach (GameObject each in all)
                {
                    Coroutines.StopOwnedBy(each);
                    foreach (Component part in each.Components)
                    {
                        part.Destroyed = true;
                    }
                    each.Destroyed = true;
                    Objects.Remove(each);
                }
                gameObject.transform.Detach();
            }
            else if (!(component is null) && !(component is Transform))
            {
                Disable(component);
                if (component.Awoken)
                {
                    MagicMethods.Call(component, MagicMethods.OnDestroy);
                }
                if (component is MonoBehaviour behaviour)
                {
                    Coroutines.StopOwnedBy(behaviour);
                }
                component.Destroyed = true;
                if (!(component.Owner is null))
                {
                    component.Owner.Components.Remove(component);
                }
            }
            else if (component is null)
            {
                obj.Destroyed = true;
            }
        }

        private static void Disable(Component component)
        {
            if (component.EnabledFired && !component.Destroyed)
            {
                component.EnabledFired = false;
                MagicMethods.Call(component, MagicMethods.OnDisable);
            }
        }

        private static void Collect(GameObject gameObject, List<GameObject> all)
        {
            all.Add(gameObject);
            foreach (Transform child in gameObject.transform.Children)
            {
                Collect(child.gameObject, all);
            }
        }

        /// <summary>
        /// Destroys every live object at once and forgets queued destroys.
        /// </summary>
        internal static void Clear()
        {
            foreach (GameObject gameObject in Objects.ToArray())
            {
                if (!gameObject.Destroyed && gameObject.transform.parent is null)
                {
                    DestroyNow(gameObject);
                }
            }
            foreach (GameObject gameObject in Objects.ToArray())
            {
                DestroyNow(gameObject);
            }
            Objects.Clear();
            _pendingDestroy.Clear();
        }

        #endregion
    }
}
