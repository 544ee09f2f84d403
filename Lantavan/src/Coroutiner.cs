using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// An on-demand host that lets static code run coroutines. Its coroutines stop if the host object
/// is destroyed.
/// </summary>
public class Coroutiner : MonoBehaviour {
	
	private static Coroutiner _instance;
	
	private static Coroutiner _Instance
	{
		get
		{
			if(_instance == null)
			{
				// AddComponent runs Awake immediately, so the new host is marked DontDestroyOnLoad
				// before it is returned.
				_instance = new GameObject("Coroutiner").AddComponent<Coroutiner>();
			}
			return _instance;
		}
	}

	public void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public static void WaitFrameThenAction(Action action)
	{
		_Instance.StartCoroutine(_Instance._WaitFrameThenAction(action));
	}
	
	public static void WaitEndOfFrameThenAction(Action action)
	{
		_Instance.StartCoroutine(_Instance._WaitEndOfFrameThenAction(action));
	}
	
	public static void WaitTimeThenAction(Action action, float time)
	{
		_Instance.StartCoroutine(_Instance._WaitTimeThenAction(action, time));
	}
	
	private IEnumerator _WaitEndOfFrameThenAction(Action action)
	{
		yield return new WaitForEndOfFrame();
		if(action != null) action();
	}
	
	private IEnumerator _WaitFrameThenAction(Action action)
	{
		yield return null;
		if(action != null) action();
	}
	
	private IEnumerator _WaitTimeThenAction(Action action, float time)
	{
		yield return new WaitForSeconds(time);
		if(action != null) action();
	}
	
	/// <summary>
	/// Performs a callback-based action with a specified timeout. Aborts the action
	/// after it reaches the timeout.
	/// </summary>
	/// <param name="toCall">Method to execute within the coroutine.</param>
	/// <param name="callback">Method to call when the coroutine is complete.</param>
	/// <param name="timeout">Time until the coroutine is aborted and <see cref="callback"/> is called. Unit is seconds.</param>
	/// <param name="timeoutProgressReporter">Optional method to call every Update before aborting and which reports the current progress towards 1.0 timeout fraction.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
	public static void AsyncWithTimeout<T>(Action<Action<T>> toCall, Action<bool, T> callback, int timeout, Action<float> timeoutProgressReporter = null)
	{
		_Instance.StartCoroutine(_Instance.AsyncWithTimeoutRoutine<T>(toCall, callback, timeout, timeoutProgressReporter));
	}
	
	private IEnumerator AsyncWithTimeoutRoutine<T>(Action<Action<T>> toCall, Action<bool, T> callback, int timeout, Action<float> timeoutProgressReporter)
	{
		bool returned = false;
		
		// Whichever comes first, the response or the timeout, invokes callback once. A response
		// arriving later is ignored. toCall may answer synchronously, before the loop starts.
		toCall(delegate(T obj) {
			if(returned == false)
			{
				returned = true;
				if(callback != null) callback(false, obj);
			}
		});
		
		float timer = 0f;
		
		// The timeout is counted in seconds of scaled Time.deltaTime, so a time scale of zero
		// stops it. Progress can exceed 1 on the last frame: timeout 2 with timer 2.01 reports
		// 1.005.
		while(timer < timeout)
		{
			timer += Time.deltaTime;
			
			if(timeoutProgressReporter != null)
				timeoutProgressReporter(timer / timeout);
			
			yield return null;
			
			if(returned == true)
				yield break;
		}

		// Setting returned before the callback makes any later response from toCall a no-op.
		returned = true;
		if(callback != null) callback(true, default(T));
	}

    public static void PlayCoroutine(IEnumerator coroutine)
    {
        _Instance.StartCoroutine(coroutine);
    }

}
