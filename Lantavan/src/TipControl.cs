/*
 * Controls a tutorial tip popup. BeginPopup spawns an optional extension prefab, then reads the
 * close trigger, the lock flags and the close callback from the TipPopup. Depending on the
 * trigger, it listens for a match, a state ending or a timer. A Close requested while the popup
 * animates is deferred through _closeAfterOpen and carried out by BeginPostAnimation or Update. A
 * tutorial skip takes a separate path that unlocks game control and closes without running the
 * callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class TipControl : AnimatedPopupControl {
	[SerializeField]
	private RectTransform _extParent;

	[SerializeField]
	protected GameObject _extPrefab;

	[SerializeField]
	private GameObject _spawnToAdd;

	[SerializeField]
	private string _animationName;

	[SerializeField]
	private bool _forceNoEscape;

	private TipAnimator _tipAnimator;

	private GenericExtPrefab _spawnedExtPrefab;

	private CloseTrigger _trigger;
	private Action _onClose;

	/// <summary>
	/// Set by Close while IsAnimating is true. Cleared when the deferred close runs.
	/// </summary>
	private bool _closeAfterOpen = false;

	[Header("Tip Information")]
	public string tipDescription;

	/// <summary>
	/// Values written to ControlAssistant.LockGameControl once the popup has opened and when it
	/// closes.
	/// </summary>
	private bool _lockOnEntry = false;
	private bool _lockOnExit = false;

	/// <summary>
	/// Stays false until the opening animation finishes, so a tap during the opening does not close
	/// a NextTap tip.
	/// </summary>
	private bool _opened = false;

	public override void BeginPopup() {
		base.BeginPopup();
		SpawnExt();

		TipPopup popup = GetPopup<TipPopup>();
		// Without a TipPopup, _trigger keeps its default and no trigger, callback or skip handler
		// is registered.
		if(popup == null) {
			return;
		}

		_trigger = popup.Trigger;

		// Each trigger handler unsubscribes itself before closing, so it fires at most once.
		if(_trigger == CloseTrigger.NextMatch) {
			MatchMediator.OnMatch += OnMatch;
		}
		else if(_trigger == CloseTrigger.StateChange) {
			UserInterface.System.StateMachine.OnStateEnding += OnStateChange;
		}
		else if(_trigger == CloseTrigger.ShortDelay) {
			StartCoroutine(CloseAfterDelay());
		}

		_onClose = popup.OnRemove;
		_lockOnEntry = popup.LockGameOnEntry;
		_lockOnExit = popup.LockGameOnExit;

		Mediators.Tutorial.TutorialMediator.OnTutorialSkip += OnSkip;
	}

	private IEnumerator CloseAfterDelay() {
		yield return new WaitForSeconds(1.5f);
		Close();
	}

	private void SpawnExt() {
		if(_extPrefab == null) {
			return;
		}

		GameObject spawnedObject = Instantiate(_extPrefab);

		if(spawnedObject == null) {
			return;
		}

		// Passing false keeps the spawned object's local layout relative to _extParent.
		spawnedObject.transform.SetParent(_extParent, false);
		_spawnedExtPrefab = spawnedObject.GetComponent<GenericExtPrefab>();

		if(_spawnedExtPrefab != null) {
			_spawnedExtPrefab.TriggerOpen();
		}

		if(_spawnToAdd != null) {
			SpawnObjExtPrefab checkedPrefab = _spawnedExtPrefab as SpawnObjExtPrefab;

			// If an item is given but the extension is not a SpawnObjExtPrefab, the method returns
			// before the TipAnimator is set up.
			if(checkedPrefab == null) {
				return;
			}

			checkedPrefab.SpawnItem(_spawnToAdd);
		}

		if(spawnedObject != null) {
			_tipAnimator = spawnedObject.GetComponent<TipAnimator>();
			_tipAnimator.InitAnimation(_animationName, false);
		}
	}

	public override void BeginPostAnimation() {
		base.BeginPostAnimation();
		// The entry lock is applied only after the opening animation, not at BeginPopup.
		ControlAssistant.LockGameControl = _lockOnEntry;
		_opened = true;

		// A close requested during the opening runs now, before the skip button is shown.
		if(_closeAfterOpen) {
			_closeAfterOpen = false;
			Close();
			return;
		}

		TutorialSkipButton.Show();
	}

	private void OnMatch() {
		MatchMediator.OnMatch -= OnMatch;
		Close();
	}

	private void OnStateChange(UserInterface.System.IState state) {
		UserInterface.System.StateMachine.OnStateEnding -= OnStateChange;
		Close();
	}

	private void Update() {
		// Catches a deferred close once animation has stopped, including a close requested outside
		// the opening animation.
		bool close = _closeAfterOpen && !IsAnimating;

		if(close) {
			_closeAfterOpen = false;
			Close();
			return;
		}

		if(_trigger != CloseTrigger.NextTap) {
			return;
		}

		// For NextTap, a release of the primary mouse button anywhere closes the tip, but only
		// once it has opened.
		if(!Input.GetMouseButtonUp(0) || !_opened) {
			return;
		}

		Close();
	}

	public override void Escape() {
		// Precedence: ignored while animating, then a TipEscapeOverride component, then confirming
		// a pending tutorial skip. Only after those does a NextTap tip close.
		if(IsAnimating) {
			return;
		}

		TipEscapeOverride escapeOverride = GetComponent<TipEscapeOverride>();
		if(escapeOverride != null) {
			escapeOverride.EscapeOverride();
			return;
		}

		if(TutorialSkipButton.IsConfirming()) {
			TutorialSkipButton.SkipSet();
			return;
		}

		if(_trigger == CloseTrigger.NextTap) {
			base.Escape();
		}
	}

	/// <summary>
	/// Removes the trigger subscription and closes the extension. It then unlocks control and calls
	/// base.Close directly, bypassing the deferral, the onClose callback and the exit lock.
	/// </summary>
	private void OnSkip() {
		if(_trigger == CloseTrigger.NextMatch) {
			MatchMediator.OnMatch -= OnMatch;
		}
		else if(_trigger == CloseTrigger.StateChange) {
			UserInterface.System.StateMachine.OnStateEnding -= OnStateChange;
		}

		if(_spawnedExtPrefab != null) {
			_spawnedExtPrefab.TriggerClose();
		}

		ControlAssistant.LockGameControl = false;
		Mediators.Tutorial.TutorialMediator.OnTutorialSkip -= OnSkip;
		base.Close();
	}

	public override void Close() {
		if(IsAnimating) {
			_closeAfterOpen = true;
			return;
		}

		// Order: remove the skip button, run the popup's callback, apply the exit lock, drop the
		// skip handler, close the popup, then close the extension.
		TutorialSkipButton.Remove();

		if(_onClose != null) {
			_onClose();
		}

		ControlAssistant.LockGameControl = _lockOnExit;

		Mediators.Tutorial.TutorialMediator.OnTutorialSkip -= OnSkip;
		base.Close();

		if(_spawnedExtPrefab != null) {
			_spawnedExtPrefab.TriggerClose();
		}
	}
}
