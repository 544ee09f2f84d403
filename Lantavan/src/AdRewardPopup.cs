using Purchasing;

/// <summary>
/// Shown after a completed rewarded video; claiming pays the amount in coins.
/// </summary>
public class AdRewardPopup : RewardPopup
{
    public AdRewardPopup(int amount)
        : base("Ui_AdReward", () => Bank.CreditCurrency(Currency.Standard, amount), amount)
    {
    }
}
