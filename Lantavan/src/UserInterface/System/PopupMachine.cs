using System;
using System.Collections.Generic;
using UnityEngine;

namespace UserInterface.System
{
    /// <summary>
    /// Spawns popups. Non-concurrent popups queue and show one at a time; a concurrent popup shows at once,
    /// over whatever is open.
    /// </summary>
    public static class PopupMachine
    {
        #region Variables

        /// <summary>
        /// Parent of every popup UI, in the order they opened, so the last child is the top popup. When it
        /// is gone (a new run of the engine) the old popups are forgotten.
        /// </summary>
        private static GameObject _host;

        private static readonly List<Popup> _active = new List<Popup>();
        private static readonly Queue<Popup> _queue = new Queue<Popup>();

        /// <summary>
        /// The non-concurrent popup that is showing, if any.
        /// </summary>
        private static Popup _current;

        #endregion

        /// <summary>
        /// True while any popup shows.
        /// </summary>
        public static bool IsPopupActive
        {
            get
            {
                Prune();
                return _active.Count > 0;
            }
        }

        public static void Spawn(Popup popup, bool concurrent = false)
        {
            Prune();

            if (concurrent)
            {
                Show(popup);
                return;
            }

            if (_current != null)
            {
                _queue.Enqueue(popup);
                return;
            }

            _current = popup;
            Show(popup);
        }

        /// <summary>
        /// The first active popup of that type, or null.
        /// </summary>
        public static T GetActiveOfType<T>() where T : Popup
        {
            Prune();
            for (int i = 0; i < _active.Count; i++)
            {
                T popup = _active[i] as T;
                if (popup != null)
                {
                    return popup;
                }
            }
            return null;
        }

        public static bool IsSpecificActive(Type type)
        {
            Prune();
            return _active.Exists(popup => popup.GetType() == type);
        }

        /// <summary>
        /// Forgets a popup that has closed; the next queued popup then shows.
        /// </summary>
        internal static void Remove(Popup popup)
        {
            _active.Remove(popup);
            if (_current == popup)
            {
                _current = null;
                ShowNext();
            }
        }

        private static void Show(Popup popup)
        {
            GameObject ui = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(popup.UiName));
            ui.transform.SetParent(_host.transform, false);
            popup.Ui = ui;
            popup.Control = ui.GetComponent<AnimatedPopupControl>();
            _active.Add(popup);

            if (popup.Control != null)
            {
                popup.Control.Owner = popup;
                popup.Control.BeginPopup();
            }
        }

        private static void ShowNext()
        {
            if (_current == null && _queue.Count > 0)
            {
                _current = _queue.Dequeue();
                Show(_current);
            }
        }

        /// <summary>
        /// Drops popups whose UI was destroyed from outside, and everything when the scene was reset.
        /// </summary>
        private static void Prune()
        {
            if (_host == null)
            {
                _host = new GameObject("Popups");
                _active.Clear();
                _queue.Clear();
                _current = null;
                return;
            }

            _active.RemoveAll(popup => popup.Ui == null);
            if (_current != null && _current.Ui == null)
            {
                _current = null;
                ShowNext();
            }
        }
    }
}
