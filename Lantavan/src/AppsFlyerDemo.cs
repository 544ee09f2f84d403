/*
 * Drives a manual test of the analytics, purchase validation and deep link layers through
 * AnalyticsMediator, PurchaseValidater and DeepLinkMediator. The Start2 coroutine calls Init and
 * then fires a fixed script of calls three seconds apart, bumping _eventsFired once at the start
 * of each group of related calls and once more after the last wait. OnGUI draws progress from that
 * counter and offers buttons that call the same services directly.
 */
using UnityEngine;
using System.Collections;

public class AppsFlyerDemo : MonoBehaviour {

	/// <summary>
	/// Counts event groups reached by Start2, not single calls; it starts at zero and only Start2
	/// changes it.
	/// </summary>
	private int _eventsFired;
	
	/// <summary>
	/// Target shown by OnGUI, equal to the twelve increments in Start2, so the label reads Complete
	/// only once the script has run to its end; adding a group without raising this would leave the
	/// label showing e.g. 13/12.
	/// </summary>
	private int _events = 12;
	
	/// <summary>
	/// Each yield pauses three seconds of scaled game time, and there are 31 of them, so the whole
	/// script takes about 93 seconds.
	/// </summary>
	private IEnumerator Start2 () {
		
		// Init comes before the first event; the Init Services button calls the same method again.
		AnalyticsMediator.Init();
		
		yield return new WaitForSeconds(3f);
		_eventsFired ++;
		AnalyticsMediator.FireEvent( "testSimple1" );

		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireEvent( "testSimple2" );

		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireEvent( "testSimple3" );

		yield return new WaitForSeconds(3f);
		_eventsFired ++;
		AnalyticsMediator.FireEvent( "TestVal" , 0f );

		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireEvent( "TestVal" , 2f );

		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireEvent( "TestVal" , 123f );

		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireEvent( "TestVal" , 2f );

		yield return new WaitForSeconds(3f);
		_eventsFired ++;
		// Levels 0, 0, 0, 1, 1, 2, 2, 3, 4 get random scores from 100 to 9999, since the int
		// overload of Random.Range excludes its upper bound; AppsFlyerWrapper.FireLevelComplete
		// would send only the four calls with level 0 or 3.
		AnalyticsMediator.FireLevelComplete( 0, UnityEngine.Random.Range(100, 10000) );
		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireLevelComplete( 0, UnityEngine.Random.Range(100, 10000) );
		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireLevelComplete( 0, UnityEngine.Random.Range(100, 10000) );
		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireLevelComplete( 1, UnityEngine.Random.Range(100, 10000) );
		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireLevelComplete( 1, UnityEngine.Random.Range(100, 10000) );
		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireLevelComplete( 2, UnityEngine.Random.Range(100, 10000) );
		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireLevelComplete( 2, UnityEngine.Random.Range(100, 10000) );
		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireLevelComplete( 3, UnityEngine.Random.Range(100, 10000) );
		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireLevelComplete( 4, UnityEngine.Random.Range(100, 10000) );
		
		yield return new WaitForSeconds(3f);
		_eventsFired ++;
		AnalyticsMediator.FireTutorialComplete( true );
		
		yield return new WaitForSeconds(3f);
		_eventsFired ++;
		// The same product is sent with the last flag true and then false, then a second product
		// from another source, so both flag values are exercised.
		AnalyticsMediator.FirePurchaseEvent( "pelrilor.test.product1", "AUD" , "reciept", "sig" , "12.34" , "Store" , true );

		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FirePurchaseEvent( "pelrilor.test.product1", "AUD" , "reciept", "sig" , "12.34" , "Store" , false );

		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FirePurchaseEvent( "pelrilor.test.product2", "AUD" , "reciept", "sig" , "5.99" , "Offer" , true );
		
		yield return new WaitForSeconds(3f);
		_eventsFired ++;
		AnalyticsMediator.FireSpentCurrency( "Premium" , 100 , "pelrilor.test.booster.100" , "Purchase" );
		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireSpentCurrency( "Standard" , 20 , "pelrilor.test.restItem.100" , "Purchase" );
		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireSpentCurrency( "Premium" , 60 , "pelrilor.test.booster.100" , "Reward" );
		
		yield return new WaitForSeconds(3f);
		_eventsFired ++;
		AnalyticsMediator.FireAchievementUnlocked( "Picking Apples" );
		
		yield return new WaitForSeconds(3f);
		_eventsFired ++;
		AnalyticsMediator.FireSocialLogin( "Facebook" , "options" );
		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireSocialLogin( "GameService" , "options" );
		yield return new WaitForSeconds(3f);
		AnalyticsMediator.FireSocialLogin( "Facebook" , "options" );
		
		yield return new WaitForSeconds(3f);
		_eventsFired ++;
		AnalyticsMediator.FireSocialRequest( "RestaurantScreenShot" , "Restaurant" );
		
		yield return new WaitForSeconds(3f);
		_eventsFired ++;
		AnalyticsMediator.FireSocialInvite( "Life Popup" );
		
		yield return new WaitForSeconds(3f);
		_eventsFired ++;
		AnalyticsMediator.FireOpenedFromPush( "LivesFull" );
		
		yield return new WaitForSeconds(3f);
		_eventsFired ++;
	}

	private void OnGUI() {
		// Shows e.g. 5/12 while the script runs and Complete once the counter equals _events;
		// OnGUI runs on every GUI event, so the label follows the coroutine.
		GUILayout.Label(_eventsFired == _events ? "Complete" : string.Format("{0}/{1}", _eventsFired , _events) );
		if ( GUILayout.Button( "Init Services" ) ) {
			AnalyticsMediator.Init();
		}
		if ( GUILayout.Button( "Validate Receipt" ) ) {
			// The result comes back through the callback, which only logs the PurchaseIntegrity
			// value and any error text.
			PurchaseValidater.ValidatePurchase("pelrilor.product" , "AUD" , "rec" , "Sig" , "0.99" , (PurchaseIntegrity result, string error ) => Debug.Log( result + " error: " + error ) );
		}
		if ( GUILayout.Button( "heck Deeplink" ) ) {
			Debug.Log( DeepLinkMediator.GetDeepLinkMessage() );
		}
	}
}
