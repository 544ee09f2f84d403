/*
 * Relays each OnEventFired call to the listeners wired into the subscriptions UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimEventBridge : MonoBehaviour {

	public UnityEvent subscriptions;

	public void OnEventFired() {
		if(subscriptions != null) {
			subscriptions.Invoke();
		}
	}

}
