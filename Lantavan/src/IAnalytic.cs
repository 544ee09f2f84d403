/// <summary>
/// An analytics service that AnalyticsMediator fans its calls out to.
/// </summary>
public interface IAnalytic
{
    /// <summary>
    /// Every method returns void, so no service can hand a result or an error back to its caller
    /// through this interface.
    /// </summary>
    void FireIndicator(string id);

    void SetBirthYear(int year);

    void SetGender(bool isMale);

    void SetCurrencyCode(string currencyCode);

    void AddUserId(string id);

    void FireEvent(string id);

    void FireEvent(string id, float value);

    void FireDiscreteEvent(string id, int value);

    void FireEvent(string id, string value);

    /// <summary>
    /// Completion and replay take the same level and score pair, so the caller, not the service,
    /// decides whether a finish counts as a replay.
    /// </summary>
    void FireLevelComplete(int level, int score);

    void FireLevelFailed(int level);

    void FireLevelStart(int level);

    void FireLevelReplayed(int level, int score);

    void FireTuteStepComplete(int index);

    void FireTuteStepStart(int index);

    void FireTutorialComplete(bool success);

    /// <summary>
    /// Cost comes as a string and validity as a flag, so a purchase whose receipt failed checking
    /// can still be reported, with valid false.
    /// </summary>
    void FirePurchaseEvent(string product, string currencyCode, string receipt, string signature, string cost, string source, bool valid);

    /// <summary>
    /// Spent and received currency share one shape: currency type, a whole amount, and the product
    /// and product type involved.
    /// </summary>
    void FireSpentCurrency(string type, int amount, string product, string productType);

    void FireReceivedCurrency(string type, int amount, string product, string productType);

    void FireAchievementUnlocked(string id);

    void FireSocialLogin(string network, string source);

    void FireSocialRequest(string shareId, string source);

    void FireSocialInvite(string source);

    void FireOpenedFromPush(string pushId);
}
