/*
 * Handles the rate-us popup buttons; each one logs an analytics event and then closes. Rating and
 * closing forever also call RateRequestPopup.SetForceIgnore; maybe-later does not.
 */
using Mediators;
using LANTAVAN.Server;
using UnityEngine;

public class RateRequestControl : AnimatedPopupControl {

	public override void BeginPopup() {
		AnalyticsMediator.FireEvent("General:RateUs:Opened");
		base.BeginPopup();
	}

	public void GoToRateUs() {
		RateRequestPopup.SetForceIgnore();
		AnalyticsMediator.FireEvent("General:RateUs:Rate");
		Application.OpenURL(ConfigAssistant.StoreUrl);
		Close();
	}

	public void CloseForever() {
		AnalyticsMediator.FireEvent("General:RateUs:Close");
		RateRequestPopup.SetForceIgnore();
		Close();
	}

	public void MaybeLater() {
		AnalyticsMediator.FireEvent("General:RateUs:MaybeLater");
		Close();
	}
}
