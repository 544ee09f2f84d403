/*
 * Plain record of analytics state that outlives a session: first-run marker, install time, stored
 * social level, currency code, and flags that keep each one-shot indicator from resending.
 */
using System;


class AnalyticStorage
{
	public int socialLevel = -1;
	public int spentPremiumCurrency = 0;
	public string currencyCode = string.Empty;
    public bool firstRun = true;
    //send flags once
    public bool restaurantIndicatorSent = false;
    public bool powerupIndicatorSent = false;
    public bool retriedPuzzleIndicatorSent = false;
    public bool openedStoreIndicatorSent = false;
    public bool completedCelebTuteIndicatorSent = false;
    public bool purchasedBefore = false;
    public DateTime installDate;
}
