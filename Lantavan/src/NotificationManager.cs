using UnityEngine;
using UTNotifications;
/// <summary>
/// Sets up UTNotifications lazily on first use. The on/off choice is kept in PlayerPrefs under
/// "notificationsActive".
/// </summary>
public static class NotificationManager {
	
	private static bool _allowNotifications;

	private static bool _initialised =  false;

	/// <summary>
	/// Set a notification for a given delay (counter in seconds)
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="delay">Delay.</param>
	public static void SetNotification(string title, string message, int delay, int id, bool reschedule = true)
	{
		if(!_initialised) 
		{
			Init();
		}

		if(_allowNotifications)
		{
			// Cancelling the same id first leaves only one pending notification per id. The delay
			// is in seconds. While notifications are disabled the request is silently dropped.
			if(reschedule)
			{
				// Reschedule
				UTNotifications.Manager.Instance.CancelNotification(id);
			}
			UTNotifications.Manager.Instance.ScheduleNotification(delay, title, message, id);
		}
	}

	/// <summary>
	/// Cancels the local notifications.
	/// </summary>
    public static void CancelLocalNotifications()
	{
		if(!_initialised) 
		{
			Init();
		}

        // This runs whether or not notifications are enabled, so disabling them also clears
        // anything already scheduled.
        UTNotifications.Manager.Instance.CancelAllNotifications();
    }

	/// <summary>
	/// Cancels the notification based upon the id provided
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static void CancelNotification(int id)
	{
		if(!_initialised) 
		{
			Init();
		}

		UTNotifications.Manager.Instance.CancelNotification(id);
	}

	/// <summary>
	/// Inits the notifications.
	/// </summary>
    private static void InitNotifications()
	{
        // A missing key counts as enabled, and writing it makes that default persistent.
        if (!PlayerPrefs.HasKey("notificationsActive"))
        {
            PlayerPrefs.SetInt("notificationsActive", 1);
            _allowNotifications = true;
        }
		else
        {
			if(PlayerPrefs.GetInt("notificationsActive") == 0)
			{
				_allowNotifications = false;
			}
			else
			{
				_allowNotifications = true;
			}
		}
    }

	/// <summary>
	/// Toggles the notifications.
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	public static void ToggleNotifications(bool state)
	{
		if(!state)
		{
			PlayerPrefs.SetInt("notificationsActive", 0);
			_allowNotifications = false;
			CancelLocalNotifications();
		}
		else
		{
			PlayerPrefs.SetInt("notificationsActive", 1);
			// Enabling again does not restore notifications that were cancelled.
			_allowNotifications = true;
		}
	}

	/// <summary>
	/// Inits the UTNotifications manager
	/// </summary>
	private static void Init()
	{
		if(!_initialised)
		{
			UTNotifications.Manager.Instance.Initialize(false, 0, false);
			InitNotifications();
			_initialised = true;
		}
	}

	/// <summary>
	/// Determines whether notification are active
	/// </summary>
	/// <returns><c>true</c> if notifications active; otherwise, <c>false</c>.</returns>
	public static bool NotificationsActive()
	{
		if(!_initialised) 
		{
			// This reads the preference without initialising the plugin, so the preference is read
			// again on each call until Init runs.
			InitNotifications();
		}

		return _allowNotifications;
	}
}
