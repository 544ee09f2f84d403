using UnityEngine;
using UnityEngine.UI;
using LANTAVAN.Localization;

/// <summary>
/// Control of the reward popups: shows the reward's amount or text and claims it when the player taps
/// Claim or goes back.
/// </summary>
public class RewardControl : AnimatedPopupControl
{
    [SerializeField]
    private Text _rewardText;

    public override void BeginPopup()
    {
        base.BeginPopup();

        RewardPopup popup = GetPopup<RewardPopup>();
        if (popup.Amount > 0)
        {
            _rewardText.text = "+" + popup.Amount;
        }
        else if (popup.TextKey != null)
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
