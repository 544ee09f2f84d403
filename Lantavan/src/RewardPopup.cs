using System;
using UserInterface.System;

/// <summary>
/// A reward screen loaded by name ("Reward_Diamond", "Reward_Quest1", …); its control is RewardControl.
/// The claim action runs once, when the player claims.
/// </summary>
public class RewardPopup : Popup
{
    private readonly string _ui;
    private Action _onClaim;

    public RewardPopup(string ui)
    {
        _ui = ui;
    }

    /// <summary>
    /// nothingApplied is true when no product was applied for this reward.
    /// </summary>
    public RewardPopup(string ui, bool nothingApplied)
    {
        _ui = ui;
    }

    /// <summary>
    /// Shows the amount; onClaim credits it.
    /// </summary>
    public RewardPopup(string ui, Action onClaim, int amount)
    {
        _ui = ui;
        _onClaim = onClaim;
        Amount = amount;
    }

    /// <summary>
    /// Shows the text of textKey; onClaim gives the reward.
    /// </summary>
    public RewardPopup(string ui, Action onClaim, string textKey)
    {
        _ui = ui;
        _onClaim = onClaim;
        TextKey = textKey;
    }

    protected override string UiToLoad
    {
        get { return _ui; }
    }

    /// <summary>
    /// The amount shown, or 0 for none.
    /// </summary>
    public int Amount { get; private set; }

    /// <summary>
    /// The text key shown, or null for none.
    /// </summary>
    public string TextKey { get; private set; }

    /// <summary>
    /// Runs the claim action; later calls do nothing.
    /// </summary>
    public void Claim()
    {
        Action onClaim = _onClaim;
        _onClaim = null;
        if (onClaim != null)
        {
            onClaim();
        }
    }
}
