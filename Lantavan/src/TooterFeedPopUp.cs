using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LANTAVAN.AssetLibrary;
using UserInterface.System;
using UserInterface.States;

public class TooterFeedPopUp:MonoBehaviour
{
	public Animator animator;
	public Text messageText;                   // New notification message text
    public Text genericMessageText;            // Generic toot message text
	private Coroutine _animateCoroutine;        // holds the animation coroutine
	public AnimationClip dootInAnimation;      
	public AnimationClip dootOutAnimation;
	public Transform patronHeadPosition;		// Toot image spawn position
    public Transform celebrityPatronHeadPosition;
	private int _patronMaxId = 5;               // Patron head model max variations
    private FeedHandler _handler;               // reference to feed handler
	public GameObject celebBackground;
	public GameObject normalBackground;
	public Button button;

	/// <summary>
	/// Static, so it is shared by every toot; a new non-hint toot clears a freeze set by an earlier
	/// one.
	/// </summary>
	public static bool Freeze = false;          // Freeze the toot in UI if it has a button to tap

	// Acts like a constructor, is called on initialization
	public void TriggerFeedMessage(FeedMessage message, FeedHandler handler)
	{
		if (message == null)
		{
			DestroyMessage();
			return;
		}

        _handler = handler;
        
		// Hint and PostVisitCeleb toots show a celebrity head and stay until Freeze is cleared;
		// only Hint toots can be tapped.
		if(FeedMessageInformation.GetTootType(message.id) == FeedHandler.FeedType.Hint || FeedMessageInformation.GetTootType(message.id) == FeedHandler.FeedType.PostVisitCeleb)
		{
			celebBackground.SetActive(true);
			normalBackground.SetActive(false);
			SpawnCelebrityPatronHead (message);
			Freeze = true;
			messageText.text = message.Message;
			AudioController.Instance.PlaySound("Toot", 1F, false, .1F, 0F, 1F, false, false, .2F);
		} 
		else
		{
			Freeze = false;
			// Patron message
			AudioController.Instance.PlaySound("GenericToot", 1F, false, .1F, 0F, 1F, false, false, .2F);
			genericMessageText.text = LANTAVAN.Localization.LocalizationMediator.Localize("tootHandle") + " " + message.Message;
			SpawnPatronHead(); 
		}
		button.interactable = FeedMessageInformation.GetTootType(message.id) == FeedHandler.FeedType.Hint;
		animator.SetTrigger("TootIn");
		_animateCoroutine = StartCoroutine(FeedMessageDisplay());
	}
	
	/// <summary>
	/// Display time starts only after all popups close, then waits for Freeze to clear or 8
	/// seconds, then plays the out animation.
	/// </summary>
	private IEnumerator FeedMessageDisplay()
	{
		// Waits for any popup to be finished before basing its display time
		// This method determines how long the toot will show for. 
		while(PopupMachine.IsPopupActive) 
			yield return null;

		if (Freeze) 
		{
			while(Freeze)
				yield return null;
		} 
		else
		{
			yield return new WaitForSeconds (8F);
		}

		// Start child animator
		animator.SetTrigger("TootOut");
		yield return new WaitForSeconds(dootOutAnimation.length);

		// Destroy this message
		DestroyMessage();
	}

	// This method cancels FeedMessageDisplay routine AND
	// destroys this gameobject (killing MonoBehavior)
	public void DestroyMessage()
	{
		// Stops the display routine and clears the handler slot before destroying, so the handler
		// can show the next message.
		if (_animateCoroutine != null)
		{
			StopCoroutine(_animateCoroutine);
		}
        
        if (_handler != null)
        {
            _handler.currentFeedObject = null;
        }
        
        Destroy(gameObject);
	}

	private void SpawnPatronHead()
	{
		GameObject patronPrefabObject = Instantiate(AssetLibraryAssistant.Load<GameObject>(ReturnRandomPatron()),Vector3.zero, Quaternion.identity) as GameObject;
		PatronBuilder patronBuilder = patronPrefabObject.GetComponent<PatronBuilder>();
		patronBuilder.BuildPatronHead();

		patronPrefabObject.transform.SetParent(patronHeadPosition, true);
		patronPrefabObject.transform.localScale = new Vector3(8F, 8F, 8F);
		patronPrefabObject.transform.localPosition = new Vector3(29.5F, -64.9f, 0);
	}

    private void SpawnCelebrityPatronHead(FeedMessage message)
    {
        Celebrity celeb = FeedMessageInformation.DetermineTweetOwnership(message.id);
        GameObject patronPrefabObject = Instantiate(AssetLibraryAssistant.Load<GameObject>("Patron_Celebrity_" + celeb.id), Vector3.zero, Quaternion.identity) as GameObject;
        PatronBuilder patronBuilder = patronPrefabObject.GetComponent<PatronBuilder>();
        patronBuilder.BuildPatronHead();

        patronPrefabObject.transform.SetParent(celebrityPatronHeadPosition, true);
        patronPrefabObject.transform.localScale = new Vector3(12F, 12F, 12F);
        patronPrefabObject.transform.localPosition = new Vector3(48, -95, 0);
    }

	// Function to return a random patron prefab for the toast.
	private string ReturnRandomPatron()
	{
		// Half male, half female heads; Random.Range with ints excludes the upper bound, so ids
		// run 0 to _patronMaxId.
		if (Random.Range (0, 100) < 50)
			return "Patron_M_" + Random.Range (0, _patronMaxId + 1);
		else
			return "Patron_F_" + Random.Range (0, _patronMaxId + 1);
	}

	// Set freeze mode. If true, the toot will not destroy itself until it becomes false again.
	public void SetFreeze(bool freeze = false)
	{
		Freeze = freeze;
	}

	/// <summary>
	/// Clears Freeze after loading the state, so the display routine then plays the out animation
	/// and destroys the toot.
	/// </summary>
	public void Tapped ()
	{
		RestaurantState state = new RestaurantState();
		state.InstantLoadCelebs = true;
		StateMachine.LoadNewState(state);
		Freeze = false;
		AnalyticsMediator.FireEvent ("Celebrity:TappedToot");
	}
}
