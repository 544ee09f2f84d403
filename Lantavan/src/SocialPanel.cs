using UnityEngine;
using UnityEngine.UI;
using LANTAVAN.Localization;

/// <summary>
/// The social panel on the win popup: opens the friends' leaderboard of the level just played.
/// </summary>
public class SocialPanel : MonoBehaviour
{
    [SerializeField]
    private Text _text;

    private int _level;

    public void Setup(int level)
    {
        _level = level;
        _text.text = LocalizationMediator.Localize("socialPanelLeaderboard");
    }

    public void TapLeaderboard()
    {
        UserInterface.System.PopupMachine.Spawn(new LevelLeaderboardPopup(_level), true);
    }
}
