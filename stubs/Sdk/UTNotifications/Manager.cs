// Stand-in for UTNotifications.Manager: local notifications are kept in memory for the run and logged.
using System;
using System.Collections.Generic;

namespace UTNotifications
{
    /// <summary>
    /// Schedules local notifications. The scheduled ones are kept in memory, by id; each schedule and cancel is
    /// written as one line on standard output.
    /// </summary>
    public class Manager
    {
        #region Variables and Properties

        private static Manager _instance;

        private readonly Dictionary<int, string> _scheduled = new Dictionary<int, string>();

        /// <summary>
        /// The one manager.
        /// </summary>
        public static Manager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Manager();
                }
                return _instance;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts the notification service; true when it is ready.
        /// </summary>
        public bool Initialize(bool willHandleReceivedNotifications, int startId, bool incrementalId)
        {
            Console.WriteLine("UTNotifications Initialize");
            return true;
        }

        /// <summary>
        /// Schedules a notification, replacing one with the same id.
        /// </summary>
        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id)
        {
            _scheduled[id] = string.Format("in {0}s: {1} - {2}", triggerInSeconds, title, text);
            Console.WriteLine("UTNotifications Schedule " + id + " " + _scheduled[id]);
        }

        /// <summary>
        /// Cancels the notification with this id.
        /// </summary>
        public void CancelNotification(int id)
        {
            _scheduled.Remove(id);
            Console.WriteLine("UTNotifications Cancel " + id);
        }

        /// <summary>
        /// Cancels every notification.
        /// </summary>
        public void CancelAllNotifications()
        {
            _scheduled.Clear();
            Console.WriteLine("UTNotifications CancelAll");
        }

        #endregion
    }
}
