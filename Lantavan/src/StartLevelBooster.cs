/*
 * Drives a pre-level booster button whose look follows a state built from a tutorial-completion
 * check, the subclass's selection flag and its held amount. OnEnable computes and caches that
 * state, then applies it to the indicators. HitButton toggles selection while boosters are held,
 * or opens a purchase popup when none are. The purchase callback selects the booster if any are
 * now held and refreshes the button.
 */
using UnityEngine;
using Purchasing;
using System.Collections.Generic;
using UnityEngine.UI;
using LANTAVAN.Localization;
using Mediators.Tutorial;

public abstract class StartLevelBooster : MonoBehaviour {

	private enum BoosterUiType
	{
		Firework,
		Matchbox,
		Pot,
		Multi
	}
	public GameObject counterInd;
	public GameObject addInd;
	public GameObject selectedInd;
	public Text counterText;

	public Button button;

	public Image icon;
	public GameObject unlockedIcon;
	public GameObject lockedIcon;

	[SerializeField]
	private BoosterUiType _type;

	protected abstract int BoosterAmount {get; set;}
	protected abstract bool IsSelected {get; set;}
	protected abstract List<StoreProduct> Products {get;}
	protected abstract string IconResource {get;}
	protected abstract string BoosterNameTag {get;}
	protected abstract string BoosterDescriptionTag {get;}

	private enum ButtonState
	{
		Active,
		Inactive,
		Empty,
		Locked
	}

	private ButtonState _state;

	void OnEnable()
	{
		SetButtonState();
	}

	private void SetButtonState()
	{
		_state = GetButtonState();
		SetButtonState(_state);
	}

	private int GetButtonTutorialIndex()
	{
		switch(_type)
		{
		case(BoosterUiType.Firework):
			return TutorialData.UN_FIREWORK;
		case(BoosterUiType.Matchbox):
			return TutorialData.UN_MATCHBOX;
		case(BoosterUiType.Pot):
			return TutorialData.UN_POT;
		case(BoosterUiType.Multi):
			return TutorialData.UN_MULTI;
		}
		// Any value outside the four enum members falls back to the firework tutorial index.
		return TutorialData.UN_FIREWORK;
	}

	private ButtonState GetButtonState()
	{
		// Locked is checked first, so an unfinished tutorial locks the button even when boosters
		// are held.
		if(!LANTAVAN.Server.GameStateAssistant.IsNonLinTuteComplete(GetButtonTutorialIndex()))
		{
			return ButtonState.Locked;
		}
        if (IsSelected && BoosterAmount > 0)
        {
            return ButtonState.Active;
        }
        else if (BoosterAmount > 0)
        {
            return ButtonState.Inactive;
        }
        else
        {
            return ButtonState.Empty;
        }
    }

	private void SetButtonState(ButtonState state)
	{
		// The counter follows the amount, not the state, so a locked button with boosters still
		// shows its count.
		bool hasAny = BoosterAmount > 0;
		bool locked = state == ButtonState.Locked;

		counterInd.SetActive(hasAny);
		addInd.SetActive(state == ButtonState.Empty);
		selectedInd.SetActive(state == ButtonState.Active);

		button.interactable = !locked;
		icon.color = (locked)?new Color(1f,1f,1f,.44f):Color.white;
		unlockedIcon.SetActive(!locked);
		lockedIcon.SetActive(locked);

		// At zero the counter is hidden, so its text is left as it was.
		if(!hasAny)
			return;
		counterText.text = BoosterAmount.ToString();
	}

	public void HitButton()
	{
		/// Play sound.
		AudioController.Instance.PlaySound("UI_Pop");

		/// Switch between active and inactive.
		if (_state == ButtonState.Active || _state == ButtonState.Inactive) 
		{
			IsSelected = !IsSelected;
			// This also refreshes the cached state before the Empty check below; with a positive
			// amount it stays Active or Inactive, so a toggle never also opens the shop.
			SetButtonState();
		}
		/// Spawn shop.
		if (_state == ButtonState.Empty)
		{
			OpenProducts();
		}
	}

	public void OpenProducts()
	{
		Sprite iconSprite = Resources.Load<Sprite>(IconResource);


		BoosterPurchasePopup popup = new BoosterPurchasePopup(iconSprite, BoosterNameTag, BoosterDescriptionTag, Products, OnPurchased);
		UserInterface.System.PopupMachine.Spawn(popup);
	}

	private void OnPurchased()
	{
		// The booster is selected only if the popup left a positive amount.
		IsSelected = BoosterAmount > 0;
		SetButtonState();
	}
}
