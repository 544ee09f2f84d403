using UnityEngine;
using UnityEngine.UI;
using LANTAVAN.Localization;

/// <summary>
/// Control of the reward popups: sets up the reward's visuals with its amount, shows its text and claims
/// it when the player taps Claim or goes back.
/// </summary>
public class RewardControl : AnimatedPopupControl
{
    [SerializeField]
    private Text _rewardText;

    public override void BeginPopup()
    {
        base.BeginPopup();

        // The reward's visuals show the amount (a count, or none) or the item the reward gives.
        RewardPopup popup = GetPopup<RewardPopup>();
        foreach (RewardItem item in gameObject.GetComponentsInChildren<RewardItem>())
        {
            item.SetUp(popup.Amount > 0 ? popup.Amount : -1);
        }
        if (popup.TextKey != null)
        {
            _rewardText.text = LocalizationMediator.Localize(popup.TextKey);
        }
    }

    public void TapClaim()
    {
        GetPopup<RewardPopup>().Claim();
        Close();
    }

    public override void Escape()
    {
        TapClaim();
    }
}
