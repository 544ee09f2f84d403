using UnityEngine;
using UserInterface.System;

/// <summary>
/// Shows the rate request window for rating the game.
/// </summary>
public class RateRequestPopup:Popup
{
    protected override string UiToLoad
    {
        get { return "Ui_RateRequest"; }
    }

	/// The following section defines the "game state"
	// It's quite simple, it defines when the prompt was shown
	//  so the game knows when we are past the need
	const string _PREF_NAME = "RatePopUp";
	/// <summary>
	/// Shows at completed counts of 21, 41, 81, 101 and so on, and skips counts one past a multiple
	/// of 30 such as 61 and 121.
	/// </summary>
	const int _QUOTA = 19;
	const int _INTERVAL = 20;
	const int _CUTBACK = 30;
	public static void CheckRatePopup(bool ignoreLevel = false)
	{
		int completed = Mediators.ProgressionMediator.GetCompletedLevels();

		if(!ignoreLevel)
		{
			if(completed < _QUOTA || (completed - 1)%_INTERVAL != 0 || (completed - 1)%_CUTBACK == 0)
				return;
		}

		int lastRate = PlayerPrefs.GetInt(_PREF_NAME, 0);

		// -1 stops the popup for good; otherwise it never shows twice for the same or a lower
		// count.
		if(lastRate == -1 || completed <= lastRate)
			return;

		// Saved before spawning, so the same count cannot show it again even if the popup is not
		// finished.
		PlayerPrefs.SetInt(_PREF_NAME, completed);
		PopupMachine.Spawn(new RateRequestPopup(), false); //has to be unique to know if it's finished.
	}

	public static void SetForceIgnore() {
		PlayerPrefs.SetInt(_PREF_NAME, -1);
	}
}
