using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using LANTAVAN.Localization;

/// <summary>
/// Control of the level banner (ui_WinStrip) shown when a level starts or is lost: it shows the level, or
/// the failure, and closes itself when its animation has run.
/// </summary>
public class WinStripControl : AnimatedPopupControl
{
    /// <summary>
    /// The length of the strip animation.
    /// </summary>
    private const float _STRIP_TIME = 2.2f;

    [SerializeField]
    private Text _levelText;

    public override void BeginPopup()
    {
        base.BeginPopup();
        if (GetPopup<WinStripPopup>().IsLose)
        {
            _levelText.text = LocalizationMediator.Localize("winStripFailed");
            return;
        }
        _levelText.text = string.Format(LocalizationMediator.Localize("startLevelLevel"), MatchMediator.CurrentLevelIndex + 1);
    }

    public override void BeginPostAnimation()
    {
        base.BeginPostAnimation();
        StartCoroutine(CloseAfterStrip());
    }

    private IEnumerator CloseAfterStrip()
    {
        yield return new WaitForSeconds(GetWaitTime());
        Close();
    }

    public float GetWaitTime()
    {
        return _STRIP_TIME;
    }
}
