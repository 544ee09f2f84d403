/*
 * Start initialises the ad vendor and subscribes a listener that appends each interstitial state
 * to logString, and OnDestroy removes that same listener. OnGUI draws buttons for the mediation
 * test suite, interstitial and incentivised video, plus a large button that shows the log.
 */
using UnityEngine;
using Heyzap;

public class Demo : MonoBehaviour
{
	private string logString;
	private System.Action<Ads.AdState> _interstitialListener;

	void Start ()
	{
		Ads.AdVendor.Init("YOUR_HEYZAP_PUBLISHER_ID");
		// Holding the delegate in a field lets OnDestroy unsubscribe the same instance; a fresh
		// lambda there would not match.
		_interstitialListener = (Ads.AdState result) =>
		{
			logString += "Interst: " + result + "\n";
		};
		Ads.AdVendor.InterstitialListener += _interstitialListener;
	}

	void OnDestroy ()
	{
		Ads.AdVendor.InterstitialListener -= _interstitialListener;
	}

	private void OnGUI()
	{
		//mediation suite
		if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.08f), "Mediation"))
		{
			HeyzapAds.ShowMediationTestSuite();
		}

		//Interstitial
		if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.08f), "Interstitial: " + Ads.AdVendor.InterstitialAvailable()))
		{
			Ads.AdVendor.ShowInterstitial();
		}

		//Incentivised
		if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.3f, Screen.width * 0.8f, Screen.height * 0.08f), "VideoIncentivised: " + (Ads.AdVendor.IncentivisedAvailable() ? "Show" : "Fetch")))
		{
			if (Ads.AdVendor.IncentivisedAvailable())
			{
				Ads.AdVendor.ShowIncentivised(null);
			}
		}

		if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.4f, Screen.width * 0.8f, Screen.height * 0.5f), logString))
		{
			//Logging stuff
		}
	}
}
