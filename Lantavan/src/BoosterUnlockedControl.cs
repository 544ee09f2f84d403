using UnityEngine;
using UnityEngine.UI;
using LANTAVAN.Localization;

/// <summary>
/// Control of the booster-unlocked popup: the unlocked booster's name and its icon.
/// </summary>
public class BoosterUnlockedControl : AnimatedPopupControl
{
    [SerializeField]
    private Text _nameText;

    [SerializeField]
    private Image _icon;

    public override void BeginPopup()
    {
        base.BeginPopup();

        string booster = GetPopup<BoosterUnlockedPopup>().Booster;
        _nameText.text = LocalizationMediator.Localize("booster" + booster);
        _icon.sprite = Resources.Load<Sprite>("Booster" + booster);
    }
}
