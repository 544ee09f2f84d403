/*
 * Adapts the AppsFlyer Unity plugin to the IDeepLinker, IAnalytic and IPurchaseValidater
 * interfaces, with a lazily created shared instance. Init configures the plugin and creates a
 * callbacks GameObject whose component is handed this wrapper; plugin results come back through
 * DidReceiveConversionData, OnAppOpenAttribution and FinishedValidateReciept, which update the
 * organic flag, the stored deep link and the pending validation callback. The Fire methods turn
 * game events into af_ rich events with string dictionaries, some sampled to every third level or
 * step, while several interface members are empty. Purchase tracking waits on receipt validation
 * and sends af_purchase only when it is confirmed.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppsFlyerWrapper : IDeepLinker, IAnalytic, IPurchaseValidater {

	/// <summary>
	/// Only one validation can be pending: each ValidatePurchase call replaces this, and
	/// FinishedValidateReciept clears it after one invocation.
	/// </summary>
	private System.Action<PurchaseIntegrity, string> _purchaseValidationCB;
	
	/// <summary>
	/// Set only at the end of Init; ValidatePurchase refuses to start until it is true.
	/// </summary>
	public bool 	Initialised { get; private set; }
	
	private bool	_firstPlay;
	
	/// <summary>
	/// Holds the latest successful app-open attribution payload and stays empty until one arrives.
	/// </summary>
	private string _deepLink = string.Empty;

	/// <summary>
	/// Starts true and changes only when conversion data arrives successfully.
	/// </summary>
	private bool organicUser = true;

    /// <summary>
    /// Created on the first GetInstance call; the public constructor still allows separate
    /// instances outside it.
    /// </summary>
    private static AppsFlyerWrapper instance;
    /// <summary>
    /// When true, each tracked event is also written to the Unity console through Magenta.
    /// </summary>
    public bool log;
	
	public AppsFlyerWrapper() {	}

	public static AppsFlyerWrapper GetInstance() {
        if (instance == null) {
            instance = new AppsFlyerWrapper();
        }
        return instance;
    }

    /// <summary>
    /// Wraps text in a Unity rich-text color tag with an AF: prefix, e.g. input x gives
    /// &lt;color=magenta&gt;AF: x&lt;/color&gt;.
    /// </summary>
    static string Magenta(string input) {
        return string.Format("<color=magenta>AF: {0}</color>", input);
    }

	public void Init ( string serviceId, string appId , bool firstPlay , string payloadId = "") {
		_firstPlay = firstPlay;

		AppsFlyer.setAppsFlyerKey (serviceId);
		AppsFlyer.setAppID (appId);
		AppsFlyer.setIsDebug(false);

		// The plugin is given callback targets by GameObject name, so this name must match the
		// first argument of the two listener calls below.
		GameObject gameObject = new GameObject("AppsFlyerTrackerCallbacks");
		AppsFlyerTrackerCallbacks callbacks = gameObject.AddComponent<AppsFlyerTrackerCallbacks>();
		callbacks.Init(this);
		AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");
		AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks", "didFinishValidateReceipt", "didFinishValidateReceiptWithError");

		AppsFlyer.setGCMProjectNumber( payloadId );
		
		Initialised = true;
	}
	
	public void SetBirthYear( int year ) {
	}
	
	public void SetGender( bool isMale ) {
	}
	
	public void SetCurrencyCode( string currencyCode ) {
	}
	
	public void AddUserId( string id ) {
		AppsFlyer.setCustomerUserID( id );
	}
	
	public void FireEvent( string id ) {
	}
	
	public void FireEvent( string id, float value ) {
	}

	public void FireDiscreteEvent( string id, int value ) {
	}
	
	public void FireEvent( string id, string value ) {
	}
	
	public void FireLevelComplete( int level, int score ){
        // Only multiples of three are tracked, so levels 0, 3 and 6 send events while 1, 2, 4 and
        // 5 return here; a negative level such as -3 also passes, since -3 % 3 is 0.
        if (level % 3 != 0) {
            return;
        }
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_level", level.ToString());
        eventValue.Add("af_score", score.ToString());
        AppsFlyer.trackRichEvent("af_level_achieved", eventValue);
        if (log) {
            Debug.Log(Magenta(string.Format("Fire: af_level_achieved[af_level:{0}, af_score:{1}]", level, score)));
        }
	}
	
	public void FireLevelFailed ( int level ){
        if (level % 3 != 0) {
            return;
        }
		Dictionary<string, string> eventValue = new Dictionary<string, string>();
		eventValue.Add("af_level", level.ToString());
        AppsFlyer.trackRichEvent("af_level_failed", eventValue);
        if (log) {
            Debug.Log(Magenta(string.Format("Fire: af_level_failed[af_level:{0}]", level)));
        }
	}

	public void FireLevelStart ( int level ){
		//not used
	}

	public void FireLevelReplayed ( int level, int score ){
		// Unlike completion and failure, replays are tracked for every level and send only the
		// level.
		Dictionary<string, string> eventValue = new Dictionary<string, string>();
		eventValue.Add("af_level", level.ToString());
        AppsFlyer.trackRichEvent("af_level_replayed", eventValue);
        if (log) {
            Debug.Log(Magenta(string.Format("Fire: af_level_replayed[af_level:{0}]", level)));
        }
	}

	public void FireTuteStepComplete( int index ) {
        // Same every-third sampling as levels: step indices 0, 3 and 6 are sent.
        if (index % 3 != 0) {
            return;
        }
		Dictionary<string, string> eventValue = new Dictionary<string, string>();
		eventValue.Add("tute_index", index.ToString());
		AppsFlyer.trackRichEvent("af_tutorial_step", eventValue);
        if (log) {
            Debug.Log(Magenta(string.Format("Fire: af_tutorial_step[tute_index:{0}]", index)));
        }
	}

	public void FireTuteStepStart( int index ) {
	}
	
	public void FireTutorialComplete ( bool success ){
		Dictionary<string, string> eventValue = new Dictionary<string, string>();
        // bool.ToString gives True or False with a capital first letter.
        eventValue.Add("af_success", success.ToString());

		AppsFlyer.trackRichEvent("af_tutorial_completion", eventValue);
        if (log) {
            Debug.Log(Magenta("Fire: af_tutorial_completion"));
        }
	}
	
	public void FirePurchaseEvent(string product , string currencyCode , string receipt , string signature ,string cost , string source , bool valid ){
		// The callback runs at once with Unconfirmed if Init has not run, otherwise later when
		// FinishedValidateReciept is called.
		ValidatePurchase(product , currencyCode , receipt, signature , cost , (PurchaseIntegrity result , string error ) => {
			// Every outcome is reported to AnalyticsMediator, e.g. as
			// Purchase:Appsflyer:Confirmed, before the filter below.
			AnalyticsMediator.FireEvent( "Purchase:Appsflyer:" + result );
			if ( result != PurchaseIntegrity.Confirmed ) {
				return;
			}
			Dictionary<string, string> eventValue = new Dictionary<string, string>();
			eventValue.Add("af_currency", currencyCode);
			eventValue.Add("af_revenue", cost);
			eventValue.Add("af_quantity", "1");
			eventValue.Add("af_content_id", product);
			// The valid argument is only recorded here; it does not decide whether af_purchase is
			// sent.
			eventValue.Add("af_validated", valid.ToString() );

			AppsFlyer.trackRichEvent("af_purchase", eventValue);
            if (log) {
                Debug.Log(Magenta(string.Format("Fire: af_purchase[af_currency:{0}, af_revenue:{1}, af_quantity:{2}, af_content_id:{3}, af_validated:{4}]", currencyCode, cost, 1, product, valid)));
            }
		} );
	}

    public void FireSpentCurrency(string type, int amount, string product, string productType)
    {
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_content_type", type);
        eventValue.Add("af_price", amount.ToString());
        AppsFlyer.trackRichEvent("af_spent_credits", eventValue);
        if (log) {
            Debug.Log(Magenta(string.Format("Fire: af_spent_credits[af_content_type:{0}, af_price:{1}]", type, amount)));
        }
    }

    public void FireReceivedCurrency(string type, int amount, string product, string productType)
    {
        //Appsflyer does not support this event, but here for book keeping
    }

	public void FireAchievementUnlocked( string id ) {
		Dictionary<string, string> eventValue = new Dictionary<string, string>();
		eventValue.Add("af_description", id);
		AppsFlyer.trackRichEvent("af_achievement_unlocked", eventValue);
        if (log) {
            Debug.Log(Magenta(string.Format("Fire: af_achievement_unlocked[af_description:{0}]", id)));
        }
	}
	
	public void FireSocialLogin( string network, string source ){
		Dictionary<string, string> eventValue = new Dictionary<string, string>();
		eventValue.Add("af_description", network);
		AppsFlyer.trackRichEvent("af_login", eventValue);
        if (log) {
            Debug.Log(Magenta(string.Format("Fire: af_login[af_description:{0}]", network)));
        }
	}
	
	public void FireSocialRequest( string shareId, string source ) {
		Dictionary<string, string> eventValue = new Dictionary<string, string>();
		eventValue.Add("af_description", shareId);
		AppsFlyer.trackRichEvent("af_request", eventValue);
        if (log) {
            Debug.Log(Magenta(string.Format("Fire: af_request[af_description:{0}]", shareId)));
        }
	}
	
	public void FireSocialInvite( string source ){
		Dictionary<string, string> eventValue = new Dictionary<string, string>();
		AppsFlyer.trackRichEvent("af_invite", eventValue);
        if (log) {
            Debug.Log(Magenta("Fire: af_invite"));
        }
	}
	
	public void FireOpenedFromPush( string pushId ){
		Dictionary<string, string> eventValue = new Dictionary<string, string>();

		AppsFlyer.trackRichEvent("af_opened_from_push_notification", eventValue);
        if (log) {
            Debug.Log(Magenta("Fire: af_opened_from_push_notification"));
        }
	}

	public void FireIndicator( string id ) {
		Dictionary<string, string> eventValue = new Dictionary<string, string>();
		// The event name is built from the id, e.g. id shop gives indicator-shop, with no
		// parameters.
		AppsFlyer.trackRichEvent("indicator-" + id, eventValue);
        if (log) {
            Debug.Log(Magenta("Fire: indicator-" + id));
        }
	}

	public void OnPurchaseComplete(bool succeeded, string error) {
		Debug.Log("Wrapper: - onPurchaseComplete: " + succeeded + " " + error);
	}
	
	public void DidReceiveConversionData(bool succeeded , string payload ) {
		if ( succeeded ) {
			// Any successful payload containing the substring Non marks the user non-organic; a
			// failed call keeps the previous value.
			organicUser = !payload.Contains( "Non" );
		}
	}
	
	public void OnAppOpenAttribution(bool succeeded , string payload ) {
		if ( succeeded ) {
			// Only successful attributions overwrite the stored link, and a later success replaces
			// an earlier one.
			_deepLink = payload;
		}
	}
	
	public void ValidatePurchase( string id, string currency, string receipt, string signature, string cost, System.Action<PurchaseIntegrity, string> callback ) {
		// Without Init the validation listener was never registered, so the callback is answered
		// at once with Unconfirmed and Not Initialised and nothing is stored.
		if ( Initialised == false ) {
			if ( callback != null ) {
				callback( PurchaseIntegrity.Unconfirmed, "Not Initialised" );
			}
			return;
		}
		_purchaseValidationCB = callback;
		// The empty dictionary adds no extra parameters to the request.
		AppsFlyer.validateReceipt(id, receipt, signature, cost, currency, new Dictionary<string, string>());
	}
	
	public void FinishedValidateReciept( bool succeeded, string payload) {
		if ( _purchaseValidationCB != null ) {
			// The payload is passed as the second argument whether the validation succeeded or
			// not.
			_purchaseValidationCB( succeeded ? PurchaseIntegrity.Confirmed : PurchaseIntegrity.Unconfirmed , payload );
		}
		// Cleared after the call so a repeated or late result cannot run the same callback twice.
		_purchaseValidationCB = null;
	}

	public string GetDeepLinkMessage() {
		return _deepLink;
	}
}
