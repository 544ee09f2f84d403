/*
 * Static hub that passes game analytics calls to every service in _services, which Init fills with
 * the AppsFlyer and GameAnalytics wrappers. Until Init runs the list is empty, so fire calls reach
 * no service. State that must outlive a session sits in an AnalyticStorage that is loaded from
 * disk on first access and written back by SaveData after each change. One-shot indicators share
 * one pattern: check a stored flag, fire, set the flag, save. The three custom dimensions (social
 * level, purchased premium total and restaurant level) go only to the GameAnalytics wrapper, which
 * buckets the numbers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LANTAVAN.Server;
using LANTAVAN.Utilities;

using Purchasing;
using Mediators;
using Mediators.Tutorial;


public static class AnalyticsMediator
{
	private static AnalyticStorage _storage;
	private static AnalyticStorage _Storage
	{
		get
		{
			if (_storage == null)
			{
				if (FileIO.FileExists( "AnalyticStorage", string.Empty))
				{
					byte[] data = FileIO.ReadFromDisk<byte[]>( "AnalyticStorage", string.Empty);
					data = Obfuscator.DeObfuscate(data);
					_storage = FileIO.Deserialize<AnalyticStorage>(data);
				}
				else
				{
					_storage = new AnalyticStorage();
				}
			}
			return _storage;
		}
	}

    /// <summary>
    /// Created at field initialisation so that dimension calls made before Init still have a
    /// wrapper; Init replaces it with a new instance and registers that one in _services.
    /// </summary>
    private static GameAnalyticsWrapper _gameAnalytics = new GameAnalyticsWrapper();
    /// <summary>
    /// The last level no complete
    /// </summary>
    public static int LastFailedLevel { get; private set; }
    /// <summary>
    /// Every broadcast method walks this list in order, so AppsFlyer, added first by Init, receives
    /// each call before GameAnalytics.
    /// </summary>
    private static List<IAnalytic> _services = new List<IAnalytic>();
    /// <summary>
    /// -1 marks the total as not yet computed. It is not kept in AnalyticStorage, so each session
    /// rebuilds it from the wallet's receipts.
    /// </summary>
    private static int _totalPurchasedCurrency = -1;
    /// <summary>
    /// Kept only in memory, unlike the stored socialLevel, so the first SetSocialDimension call of
    /// each session always sends the dimension.
    /// </summary>
    private static bool _socialDimensionSent;
	public static int TotalPurchasedCurrency
	{
		get
		{
			// Only a negative value triggers the receipt scan, so a computed total of zero is
			// cached like any other; setting a negative value forces a rescan on the next read.
			if (_totalPurchasedCurrency < 0)
			{
				_totalPurchasedCurrency = GetTotalPurchasedPremium();
			}
			return _totalPurchasedCurrency;
		}
		set
		{
			_totalPurchasedCurrency = value;
		}
	}
	/// <summary>
	/// While false, none of the Debug.Log calls in this class run.
	/// </summary>
	private static bool LogEvents = false;

	public static void Init()
	{
		// firstRun is cleared and the install time is stamped and saved before any service is set
		// up, so the next launch sees a returning player even if this session ends early;
		// firstPlay keeps the old value for the services and the FirstPlay indicator.
		bool firstPlay = _Storage.firstRun;
		if (firstPlay)
		{
			_Storage.firstRun = false;
			_Storage.installDate = DateTime.UtcNow;
			SaveData();
		}

        //AppsFlyer Wrapper
        AppsFlyerWrapper appsFlyer = AppsFlyerWrapper.GetInstance();
        appsFlyer.Init("YOUR_APPSFLYER_DEV_KEY",
            "YOUR_APPSFLYER_APP_ID", firstPlay, "YOUR_GOOGLE_API_KEY");
        _services.Add(appsFlyer);

        //GameAnalytics Wapper
        _gameAnalytics = new GameAnalyticsWrapper();
        _gameAnalytics.Init(string.Empty, string.Empty, firstPlay);
        _services.Add(_gameAnalytics);

        if (LogEvents)
		{
			Debug.Log(Cyan("Analytics Initialised. First Play: " + firstPlay));
		}

		// Fired after both services are registered so each one receives the app-open event; the
		// FirstPlay indicator follows only in the install session.
		FireEvent("General:OpenedApp");

        //Send first play Indicator
        if (firstPlay)
        {
            FireIndicator("FirstPlay");
        }

        // Starts at -1 so that, for levels numbered from 0 up, no retry is reported until some
        // level fails this session.
        LastFailedLevel = -1;
	}

    /// <summary>
    /// Setups the dimensions
    /// </summary>
	public static void SetupDimensions()
	{
		SetDimensions();
	}

	private static string Cyan(string input)
	{
		return "<color=cyan>" + input + "</color>";
	}

    private static string Red(string input)
    {
        return "<color=red>" + input + "</color>";
    }

    /// <summary>
    /// Sums the Amount of every premium CurrencyProduct named in the wallet's receipts. A null or
    /// empty list gives 0, and receipts whose key is missing or names no CurrencyProduct add
    /// nothing.
    /// </summary>
    private static int GetTotalPurchasedPremium()
	{
		List<string> fiatReceipts = WalletAssistant.FiatReceipts;
		if (fiatReceipts == null || fiatReceipts.Count == 0 )
		{
			return 0;
		}

		int sum = 0;
		for (int i = 0; i < fiatReceipts.Count; i++)
		{
			// The key is the text after the first ':' in the part before the first ','. For
			// "a:b:c,d" the first split gives "a:b:c", the second gives ["a","b","c"], and the key
			// is "b". A receipt with no ':' has no second part and is skipped.
			string[] parts = fiatReceipts[i].Split(new char[] { ',' });
			parts = parts[0].Split(new char[] { ':' });

			string key = parts.Length > 1 ? parts[1] : string.Empty;
			if (string.IsNullOrEmpty(key))
			{
				continue;
			}

			CurrencyProduct product =
					ProductList.GetProduct<CurrencyProduct>(key);
			if (product == null)
			{
				continue;
			}

			if (product.Currency == Currency.Premium)
			{
				sum += product.Amount;
			}
		}

		return sum;
	}

	/// <summary>
	/// Serializes the whole record each time, so every flag and field is rewritten together;
	/// reading _Storage here loads the file first if nothing has touched it yet.
	/// </summary>
	public static void SaveData()
	{
		byte[] data = FileIO.SerializeToBytes(_Storage);
		data = Obfuscator.Obfuscate(data);
		FileIO.WriteToDisk(data, "AnalyticStorage", string.Empty);
	}

    /// <summary>
    /// dimentions
    /// </summary>
    private static void SetDimensions()
    {
        // Adding 0 leaves the total unchanged but forces the lazy receipt total to be computed and
        // sent.
        SetDiamondDimension(0);
        // A stored -1 means no social level has been recorded yet, so it is sent as level 0, the
        // first label.
        SetSocialDimension(_Storage.socialLevel<0?0:_Storage.socialLevel);
        SetRestaurantDimension();
    }

    /// <summary>
    /// All callers pass either 0 or premium currency received through IAP. The new total is
    /// bucketed by the wrapper; for example, a total of 120 is sent as "Purchased 101 - 150".
    /// </summary>
    private static void SetDiamondDimension(int amount)
    {
        // save iap currency
        TotalPurchasedCurrency += amount;
        _gameAnalytics.SetCustomDimension2(TotalPurchasedCurrency);
    }

    /// <summary>
    /// Only ever raises the stored level. A lower or equal level changes nothing and sends nothing,
    /// except on the session's first call, SetDimensions at startup, which sends the stored level.
    /// </summary>
    private static void SetSocialDimension(int level)
    {
        // Sends when the level is higher than the stored one, or on the first call this session
        // whatever the level. For example, with 2 stored, a later Facebook login passes 1 and is
        // ignored once the startup call has run.
        if (_Storage.socialLevel < level || !_socialDimensionSent)
        {
            _socialDimensionSent = true;
            //set SocialLevel
            List<string> values =
                new List<string>() {
                        "NonFacebookUser",
                        "LoggedInUser",
                        "MessageUser",
                        "InviteUser" };
            // The level picks the label by index, so 2 gives "MessageUser", and negative levels
            // clamp to the first label.
            _gameAnalytics.SetCustomDimension1(values[Mathf.Clamp(level, 0, values.Count)]);
            
            // Max keeps the stored level from dropping when the first call of a session carries a
            // lower level than the saved one.
            _Storage.socialLevel = Mathf.Max(level, _Storage.socialLevel);
            SaveData();
        }
    }

    /// <summary>
    /// Sets the dimension 3
    /// </summary>
    public static void SetRestaurantDimension()
	{
        // Sends whatever PatronQueue.Level holds at call time; the wrapper turns it into a bucket
        // label such as "RLevel 11 - 20".
        _gameAnalytics.SetCustomDimension3(PatronQueue.Level);
    }

    /// <summary>
    /// After the tutorial to restaurant, send a flag
    /// </summary>
    /// <param name="productId">Product identifier.</param>
    public static void RestaurantInteractionIndicator(string productId)
	{
		// special case for giveaway fish
		bool restCleared =
				TutorialMediator.CheckPointsCleared.Contains("restaurant");
		// Nothing is recorded on this early return, so the indicator stays pending until a call
		// made after the "restaurant" checkpoint clears; the one listed product never counts.
		if (!restCleared || productId == "hb.r.prp.md.t1.a")
		{
			return;
		}

		// check it's never happened before
		if (_Storage.restaurantIndicatorSent)
		{
			return;
		}

        FireIndicator("RestaurantInteraction");
        // Saved at once so that the indicator stays one-shot across sessions, not just within this
        // one.
        _Storage.restaurantIndicatorSent = true;
        SaveData();
	}

    /// <summary>
    /// Same one-shot pattern as the other indicators: once the stored flag is set, every later call
    /// in any session returns at the top.
    /// </summary>
    public static void UsedPowerupIndicator()
    {
        if (_Storage.powerupIndicatorSent == true)
        {
            return;
        }
        FireIndicator("UsedPowerup");
        _Storage.powerupIndicatorSent = true;
        SaveData();
    }

    /// <summary>
    /// Reached from FireLevelComplete when the completed level equals LastFailedLevel.
    /// </summary>
    public static void RetriedPuzzleIndicator()
    {
        if (_Storage.retriedPuzzleIndicatorSent == true)
        {
            return;
        }
        FireIndicator("RetriedPuzzle");
        _Storage.retriedPuzzleIndicatorSent = true;
        SaveData();
    }

    public static void OpenedDiamondStoreIndicator()
    {
        if (_Storage.openedStoreIndicatorSent == true)
        {
            return;
        }
        FireIndicator("OpenedDiamondStore");
        _Storage.openedStoreIndicatorSent = true;
        SaveData();
    }

    public static void CompleteCelebTutorialIndicator()
	{
	    if (_Storage.completedCelebTuteIndicatorSent == true)
	    {
	        return;
	    }
        FireIndicator("CompleteTutorial");
        _Storage.completedCelebTuteIndicatorSent = true;
        SaveData();
	}

    public static void FirstPurchaseTutorialIndicator(string product)
    {
        // purchasedBefore is the only gate, so everything below runs once per install, on the
        // first FirePurchaseEvent.
        if (_Storage.purchasedBefore)
        {
            return;
        }

        FireIndicator("FirstPurchase");

        _Storage.purchasedBefore = true;

        // Whole days since install, truncated: a purchase made 2.9 days after installDate reports
        // 2.
        FireEvent("Purchase:FirstPurchase:TimeAfter",
                (int)(DateTime.UtcNow - _Storage.installDate).TotalDays);
        FireEvent("Purchase:FirstPurchase:Level",
                ProgressionMediator.GetCompletedLevels());
        // The product id is appended to the event name, so each product gets its own event id.
        FireEvent("Purchase:FirstPurchase:" + product);
        SaveData();
    }
    
    /// <summary>
    /// Fires the indicator.
    /// </summary>
    /// <param name="id">String with id.</param>
    private static void FireIndicator(string id)
    {
        // straight to indicator only
        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].FireIndicator(id);
        }

        if (LogEvents)
        {
            Debug.Log(Red("Fire Indicator: " + id));
        }
    }

    /// <summary>
    /// Sets the birth year.
    /// </summary>
    /// <param name="year">Year.</param>
    public static void SetBirthYear(int year)
    {
        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].SetBirthYear(year);
        }
    }

    /// <summary>
    /// Sets the gender
    /// </summary>
    /// <param name="isMale">Is male / is female bool.</param>
    public static void SetGender(bool isMale)
    {
        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].SetGender(isMale); 
        }
    }

    /// <summary>
    /// Sets the currency code.
    /// </summary>
    /// <param name="currencyCode">Currency code.</param>
    public static void SetCurrencyCode(string currencyCode)
	{
		//only set currency code if not already set
		if (!string.IsNullOrEmpty(_Storage.currencyCode) || string.IsNullOrEmpty(currencyCode))
		{
			return;
		}

        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].SetCurrencyCode(currencyCode);
        }

        // save
        _Storage.currencyCode = currencyCode;
		if (LogEvents)
		{
			Debug.Log(Cyan("Saved Currency Code: " + currencyCode));
		}
		SaveData();
	}

	public static void AddUserId(string id)
	{
        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].AddUserId(id);
        }
    }

    /// <summary>
    /// / Fire Events
    /// </summary>
    /// <param name="id">Identifier.</param>
	public static void FireEvent(string id)
	{
        if (LogEvents)
        {
            Debug.Log(Cyan("Fire General: " + id));
        }

        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].FireEvent(id);
        }
    }

    /// <summary>
    /// Fires the event.
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="value">Value.</param>
	public static void FireEvent(string id, float value)
	{
        if (LogEvents)
        {
            Debug.Log(Cyan("Fire GeneralwFloat: " + id + "(" + value + ")"));
        }

        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].FireEvent(id, value);
        }
    }

    public static void FireDiscreteEvent(string id, int value)
    {
        if (LogEvents)
        {
            Debug.Log(Cyan("Fire Descrete: " + id + "-" + value));
        }

        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].FireDiscreteEvent(id, value);
        }
    }

    public static void FireEvent(string id, string value)
	{
        if (LogEvents)
        {
            Debug.Log(Cyan("Fire Descrete: " + id + "-" + value));
        }

        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].FireEvent(id, value);
        }
    }

        public static void FireLevelComplete(int level, int score)
	{
        // Retry detection: failing level 5 and then completing level 5 sends RetriedPuzzle, once
        // per install. Because LastFailedLevel only rises, failing 7, then 5, then completing 5
        // sends nothing.
        if (LastFailedLevel == level)
        {
            RetriedPuzzleIndicator();
        }

        if (LogEvents)
		{
			Debug.Log(Cyan(String.Format("Fire Level Complete: {0}-{1}", level, score)));
		}

		for (int i = 0; i < _services.Count; i++)
		{
			_services[i].FireLevelComplete(level, score);
		}
	}

	public static void FireLevelFailed(int level)
	{
		// Only raises the mark, so it holds the highest level failed since Init.
		if (level > LastFailedLevel)
		{
			LastFailedLevel = level;
		}

		if (LogEvents)
		{
			Debug.Log(Cyan("Fire Level Failed: " + level));
		}

		for (int i = 0; i < _services.Count; i++)
		{
			_services[i].FireLevelFailed(level);
		}
	}

	public static void FireLevelStart(int level)
	{
		if (LogEvents)
		{
			Debug.Log(Cyan("Fire Level Start: " + level));
		}

		for (int i = 0; i < _services.Count; i++)
		{
			_services[i].FireLevelStart(level);
		}
	}

	public static void FireLevelReplayed(int level, int score)
	{
		if (LogEvents)
		{
			Debug.Log(Cyan("Fire Level Replayed: " + level));
		}

		for (int i = 0; i < _services.Count; i++)
		{
			_services[i].FireLevelReplayed(level, score);
		}
	}

	public static void FireTutorialStepComplete(int step)
	{
		if (LogEvents)
		{
			Debug.Log(Cyan("Fire Tute Step Complete: " + step));
		}

		for (int i = 0; i < _services.Count; i++)
		{
			_services[i].FireTuteStepComplete(step);
		}
	}

	public static void FireTutorialStepStart(int step)
	{
		if (LogEvents)
		{
			Debug.Log(Cyan("Fire Tute Step Start: " + step));
		}

		for (int i = 0; i < _services.Count; i++)
		{
			_services[i].FireTuteStepStart(step);
		}
	}

	/// <summary>
	/// The completion indicator fires first whatever success says, so a failed completion still
	/// sets the one-shot flag.
	/// </summary>
	public static void FireTutorialComplete(bool success)
	{
		// send tutorial completion indicator
		CompleteCelebTutorialIndicator();

		if (LogEvents)
		{
			Debug.Log(Cyan("Fire Tute Complete: " + success));
		}

		for (int i = 0; i < _services.Count; i++)
		{
			_services[i].FireTutorialComplete(success);
		}
	}

	public static void FirePurchaseEvent(
			string product,
			string currencyCode,
			string receipt,
			string signature,
			string cost,
			string source,
			bool valid)
	{
		// The currencyCode argument is always replaced by the stored code, which stays empty until
		// SetCurrencyCode has accepted one.
		currencyCode = _Storage.currencyCode;
        
		if (LogEvents)
		{
			Debug.Log(Cyan("Fire Purchase Event: " + 
					"p:" + product +
					" c:" + currencyCode +
					" r:" + receipt +
					" s:" + signature +
					", c:" + cost +
					", s:" + source +
					" v:" + valid));
		}

		// Services receive the purchase before the first-purchase events that follow this loop;
		// valid is passed on but stops neither step.
		for (int i = 0; i < _services.Count; i++)
		{
			_services[i].FirePurchaseEvent(
					product, currencyCode, receipt, signature,
					cost, source, valid);
		}

		// first purchase tute indicator
		FirstPurchaseTutorialIndicator(product);
	}

	public static void FireSpentCurrency(string type, int amount, string product, string productType)
	{
		if (LogEvents)
		{
			Debug.Log(Cyan("Fire Spend Currency: " +
					"c:" + type +
					" a:" + amount +
					" p:" + product +
					" t:" + productType));
		}

		for (int i = 0; i < _services.Count; i++)
		{
			_services[i].FireSpentCurrency(type, amount, product, productType);
		}

		// level by level spending timing
		if (type == "Premium")
		{
			// The completed-level count is sent as the value so that premium spending can be read
			// per level; other currency types send only the service events.
			FireEvent("Purchase:ByLevel:Premium",
                   ProgressionMediator.GetCompletedLevels());
		}
	}

	/// <summary>
	/// Only premium currency with productType "IAP" raises the purchased total and dimension 2, and
	/// that happens before the services receive the event.
	/// </summary>
	public static void FireReceivedCurrency(string type, int amount, string product, string productType)
	{
		if (LogEvents)
		{
			Debug.Log(Cyan("Fire Received Currency: " +
					"c:" + type +
					" a:" + amount +
					" p:" + product +
					" t:" + productType));
		}

        // save iap currency
        if (type == "Premium" && productType == "IAP")
        {
            // save iap currency
            SetDiamondDimension(amount);
        }

        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].FireReceivedCurrency(type, amount, product, productType);
        }
    }

    public static void FireAchievementUnlocked(string id)
    {
        if (LogEvents)
        {
            Debug.Log(Cyan("Fire Achievemt Unlocked: " + id));
        }


        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].FireAchievementUnlocked(id);
        }

    }

    public static void FireSocialLogin(string network, string source)
    {
        if (LogEvents)
        {
            Debug.Log(Cyan("Fire Social Login: " + network + "-" + source));
        }


        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].FireSocialLogin(network, source);
        }

        // Only a Facebook login raises the social level, to 1; other networks send the login
        // events only.
        if (network == "Facebook")
        {
            // save
            SetSocialDimension(1);
        }
    }

    public static void FireSocialRequest(string shareId, string source)
    {
        if (LogEvents)
        {
            Debug.Log(Cyan("Fire Social Request: " + shareId + "-" + source));
        }

        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].FireSocialRequest(shareId, source);
        }
        // Every request raises the level to 2; if it is already 2 or higher, nothing more is sent
        // or saved.
        SetSocialDimension(2);
    }

    public static void FireSocialInvite(string source)
    {
        if (LogEvents)
        {
            Debug.Log(Cyan("Fire Social Invite: " + source));
        }


        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].FireSocialInvite(source);

            // Runs once per registered service. Only the first run can send or save, since later
            // runs find the stored level already at 3.
            SetSocialDimension(3);
        }

    }

    public static void FireOpenedFromPush(string pushId)
    {
        if (LogEvents)
        {
            Debug.Log(Cyan("Fire Open from Push: " + pushId));
        }
        
        for (int i = 0; i < _services.Count; i++)
        {
            _services[i].FireOpenedFromPush(pushId);
        }
    }

    // specific events
    public static void ChefQuestComplete(int quest)
    {
        // The quest number is appended to both event names, so each quest is its own event id.
        FireEvent("Progression:QuestComplete:Quest" + quest);
        // The value is whole days since install, truncated as in FirstPurchaseTutorialIndicator.
        FireEvent("Progression:QuestComplete:LifetimeAtQuest" + quest,
              (int)(DateTime.UtcNow - _Storage.installDate).TotalDays);
    }

}
