/*
 * Implements IAnalytic over the static GameAnalytics SDK, turning each call into SDK events. Named
 * ids and indicators become design events, levels and tutorial steps become progression events,
 * currency flow becomes resource events, and purchases become a Google Play business event.
 * Numeric custom dimensions are bucketed into labelled ranges before sending. Apart from the log
 * switch, no call depends on instance data, and Init has an empty body.
 */
using System.Collections.Generic;
using UnityEngine;
using GameAnalyticsSDK;


public class GameAnalyticsWrapper : IAnalytic
{
    public bool Initialised { get; private set; }
    /// <summary>
    /// While false, no Debug.Log call runs, but every SDK call is made either way.
    /// </summary>
    private bool log = false;

    public GameAnalyticsWrapper() { }

    public void Init(string serviceId, string appId, bool firstPlay , string payloadId = "")
    {
    }

    public void SetCustomDimension1(string value)
    {
        GameAnalytics.SetCustomDimension01(value);
        if (log)
        {
            Debug.Log(Cyan(string.Format("Setting Dimention 1 to {0}", value)));
        }
    }

    /// <summary>
    /// Buckets the purchased premium total. 0 gives "0", 1 to 10 and negatives give "&lt; 10", and
    /// above 10000 gives "10000+". Everything else gets a range from the list, so 35 becomes
    /// "Purchased 31 - 40".
    /// </summary>
    public void SetCustomDimension2(int value)
    {
        // slice partial amounts into the 100 parta
        string grouped = string.Empty;
        if (value == 0)
        {
            grouped = "0";
        }
        else if (value <= 10)
        {
            grouped = "< 10";
        }
        else if (value > 10000)
        {
            grouped = "10000+";
        }
        else
        {
            List<int> grouping =
                    new List<int>() { 10, 20, 30, 40, 50, 100, 150, 200, 300, 400, 600, 800,
                    1000, 1500, 2000, 3000, 5000, 10000 };

            // Starting at 1 makes grouping[i - 1] + 1 the lower bound. Values reaching this loop
            // are 11 to 10000, and the last entry is 10000, so a bucket is always found.
            for (int i = 1; i < grouping.Count; i++)
            {
                if (value <= grouping[i])
                {
                    grouped = (grouping[i - 1] + 1) + " - " + grouping[i];
                    break;
                }
            }
        }
        GameAnalytics.SetCustomDimension02("Purchased " + grouped);
        if (log)
        {
            Debug.Log(Cyan(string.Format("Setting Dimention 2 to Purchased {0}", grouped)));
        }
    }

    /// <summary>
    /// Same scheme for restaurant level: 1 or less gives "1", 2 to 5 gives "&lt; 5", and above 400
    /// gives "400+". For example, 60 passes 50 and stops at 75, giving "RLevel 51 - 75".
    /// </summary>
    public void SetCustomDimension3(int level)
    {
        // slice partial amounts into the 100 parta
        string grouped = string.Empty;
        if (level <= 1)
        {
            grouped = "1";
        }
        else if (level <= 5)
        {
            grouped = "< 5";
        }
        else if (level > 400)
        {
            grouped = "400+";
        }
        else
        {
            List<int> grouping =
                    new List<int>() { 5, 10, 20, 30, 40, 50, 75, 100, 150, 200, 300, 400 };

            // Levels reaching this loop are 6 to 400, so the last entry, 400, always matches.
            for (int i = 1; i < grouping.Count; i++)
            {
                if (level <= grouping[i])
                {
                    grouped = (grouping[i - 1] + 1) + " - " + grouping[i];
                    break;
                }
            }
        }

        GameAnalytics.SetCustomDimension03("RLevel " + grouped);
        if (log)
        {
            Debug.Log(Cyan(string.Format("Setting Dimention 3 to {0}", grouped)));
        }
    }

    public void SetBirthYear(int year)
    {
        GameAnalytics.SetBirthYear(year);
    }

    public void SetGender(bool isMale)
    {
        GameAnalytics.SetGender(isMale ? GAGender.male : GAGender.female); 
    }

    private static string Cyan(string input)
	{
		return "<color=cyan>GA: " + input + "</color>";
	}

	/// <summary>
	/// The code becomes part of a design event name, such as "Purchase:CurrencyCode:GBP"; no SDK
	/// currency setting is made here.
	/// </summary>
	public void SetCurrencyCode(string currencyCode)
	{
		FireEvent("Purchase:CurrencyCode:" + currencyCode);
	}

	public void AddUserId(string id)
	{
		GameAnalytics.SetCustomId(id);
	}

	public void FireEvent(string id)
	{
		GameAnalytics.NewDesignEvent(id);

		if (log)
		{
			Debug.Log(Cyan("Fire Event: " + id));
		}
	}

	public void FireEvent(string id, float value)
	{
        GameAnalytics.NewDesignEvent(id, value);

        if (log)
		{
			Debug.Log(Cyan(string.Format("Fire Event: {0}-({1})", id, value)));
		}
	}

    /// <summary>
    /// The value is folded into the event name, so ("Shop", 3) sends "Shop-3"; each value becomes a
    /// separate event id rather than a numeric value.
    /// </summary>
    public void FireDiscreteEvent(string id, int value)
    {
        GameAnalytics.NewDesignEvent(id + "-" + value);

        if (log)
        {
            Debug.Log(Cyan(string.Format("Fire Event: {0}-{1}", id, value)));
        }
    }

    public void FireEvent(string id, string value)
    {
        GameAnalytics.NewDesignEvent(id + "-" + value);

        if (log)
        {
            Debug.Log(Cyan(string.Format("Fire Event: {0}-{1}", id, value)));
        }
    }

    public void FireLevelComplete(int level, int score)
	{
        // The progression tiers are "Level" and then "Level N", with the score attached; replays
        // use "Replayed Level" as the first tier so they stay apart from first completions.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Level", "Level " + level, score);

		if (log)
		{
			Debug.Log(Cyan(string.Format("Fire Level Complete: Level {0}: {1}", level, score)));
		}
	}

	public void FireLevelFailed(int level)
	{
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "Level", "Level " + level);

        if (log)
		{
			Debug.Log(Cyan(string.Format("Fire Level Failed: Level {0}", level)));
		}
	}

	public void FireLevelStart(int level)
	{
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Level", "Level " + level);

        if (log)
		{
			Debug.Log(Cyan(string.Format("Fire Level Start: Level {0}", level)));
		}
	}

	public void FireLevelReplayed(int level, int score)
	{
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Replayed Level", "Level " + level, score);
        if (log)
		{
			Debug.Log(Cyan(string.Format("Fire Level Replayed: Level {0}: {1}", level, score)));
		}
	}

	public void FireTuteStepComplete(int index)
	{
		// Tutorial steps reuse the progression format under "Tutorial", so step 3 is "Tutorial 3".
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Tutorial", "Tutorial " + index);
		if (log)
		{
			Debug.Log(Cyan(string.Format("Fire Tute Complete: Tutorial {0}", index)));
		}
	}

	public void FireTuteStepStart(int index)
	{
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Tutorial", "Tutorial " + index);
		if (log)
		{
			Debug.Log(Cyan(string.Format("Fire Tute Start: Tutorial {0}", index)));
		}
	}

	/// <summary>
	/// success is not sent, so every call produces the same design event.
	/// </summary>
	public void FireTutorialComplete(bool success)
	{
		GameAnalytics.NewDesignEvent("Tutorial:Tutorial Complete");
		if (log)
		{
			Debug.Log(Cyan("Fire: Tutorial:Tutorial Complete"));
		}
	}

	public void FirePurchaseEvent(
			string product,
			string currencyCode,
			string receipt,
			string signature,
			string cost,
			string source,
			bool valid)
	{
        //clean number: only its digits, e.g. "$12.34" gives 1234
        cost = System.Text.RegularExpressions.Regex.Replace(cost, "[^0-9]", string.Empty);

        int intCost;
        // If stripping leaves nothing, or the digits overflow an int, TryParse fails and the event
        // is sent with a cost of 0.
        int.TryParse(cost,out intCost);

        // Sent as a Google Play business event with item type "Purchase", the product as item id
        // and source as cart type; valid appears only in the log.
        GameAnalytics.NewBusinessEventGooglePlay(
				currencyCode,
				intCost,
                        "Purchase",
                        product,
                        source,
                        receipt,
                        signature);

        if (log)
		{
			Debug.Log(Cyan(string.Format("Fire Spent, product: {0} : currencyCode: {1} receipt: {2} signature: {3} cost: {4} source: {5} valid: {6}",
					product, currencyCode, receipt, signature, cost, source, valid)));
		}
	}

	public void FireSpentCurrency(string type, int amount, string product, string productType)
	{
        // Sink records currency leaving the player; productType is the item type and product the
        // item id.
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, type, amount, productType, product);
        
        if (log)
		{
			Debug.Log(Cyan(string.Format("Fire Spent {0}: amount: {1} product: {2} productType: {3}",
					type, amount, product, productType)));
		}
	}

    /// <summary>
    /// Fires the received currency.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="amount">Amount.</param>
    /// <param name="product">itemId</param>
    /// <param name="productType">itemType.</param>
    public void FireReceivedCurrency(string type, int amount, string product, string productType)
	{
        // Source records currency coming in, with the same item type and item id mapping as
        // FireSpentCurrency.
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, type, amount, productType, product);
        
        if (log)
		{
			Debug.Log(Cyan(string.Format("Fire Received {0}: amount: {1} product: {2} productType: {3}",
					type, amount, product, productType)));
		}
	}

	public void FireAchievementUnlocked(string id)
	{
      GameAnalytics.NewDesignEvent("Achievements:" + id);
      if (log)
		{
			Debug.Log(Cyan("Fire: Achievements:" + id));
		}
	}

	public void FireSocialLogin(string network, string source)
	{
		// One login event is always sent; a second, naming the source, follows only when source is
		// non-empty.
		GameAnalytics.NewDesignEvent(string.Format("Social:{0}:Login", network));
		if (log)
		{
			Debug.Log(Cyan(string.Format("Fire: Social:{0}:Login", network)));
		}

		if (!string.IsNullOrEmpty(source))
		{
			GameAnalytics.NewDesignEvent(string.Format("Social:{0}:Login-From-{1}", network, source));
			if (log)
			{
				Debug.Log(Cyan(string.Format("Fire: Social:{0}:Login-From-{1}", network, source)));
			}
		}
	}

	public void FireSocialRequest(string shareId, string source)
	{
		// The network in the event name is fixed as Facebook, whatever the shareId.
		GameAnalytics.NewDesignEvent("Social:Facebook:Request-" + shareId);
		if (log)
		{
			Debug.Log(Cyan(string.Format("Fire: Social:Facebook:Request-{0}", shareId)));
		}

		if (!string.IsNullOrEmpty(source))
		{
			GameAnalytics.NewDesignEvent(string.Format("Social:Facebook:Request-{0}-From-{1}", shareId, source));
			if (log)
			{
				Debug.Log(Cyan(string.Format("Fire: Social:Facebook:Request-{0}-From-{1}", shareId, source)));
			}
		}
	}

	public void FireSocialInvite(string source)
	{
		GameAnalytics.NewDesignEvent("Social:Facebook:Invite-" + source);
		if (log)
		{
			Debug.Log(Cyan(string.Format("Fire: Social:Facebook:Invite-" + source)));
		}
	}

	public void FireOpenedFromPush(string pushId)
	{
		GameAnalytics.NewDesignEvent("PushNotifications:Opened-" + pushId);
		if (log)
		{
			Debug.Log(Cyan(string.Format("Fire: PushNotifications:Opened-" + pushId)));
		}
	}

    public void FireIndicator(string id)
    {
        // Every indicator shares the "Indicator:" prefix, so FireIndicator("FirstPurchase") sends
        // "Indicator:FirstPurchase".
        GameAnalytics.NewDesignEvent("Indicator:" + id);
        if (log)
        {
            Debug.Log(Cyan(string.Format("Fire: Indicator:" + id)));
        }
    }
}
