using UnityEngine;
using UserInterface.System;

/// <summary>
/// Win/Lose banner that appears at the start of a level.
/// This is only for the valid level text.
/// </summary>
public class WinStripPopup : Popup
{
    // for retaining the original animation time
    private const float _DEFAULT_WAIT_TIME = 2.2f;

    // for a buffer between the time you spend on popup and when the game begins.
    private const float _BUFFER_WAIT_TIME = 1.2f;

    # region Constructor

    /// <summary>
    /// The flags are only stored and exposed here; nothing in this class reads them.
    /// </summary>
    public WinStripPopup(bool isGameStart,
                         bool isQuest,
                         bool isLose = false,
                         bool fromQuit = false,
                         bool fromBurner = false)
    {
        IsGameStart = isGameStart;
        IsQuest = isQuest;
        IsLose = isLose;
        IsFromQuit = fromQuit;
        IsFromBurner = fromBurner;
    }

    #endregion

    protected override string UiToLoad { get { return "ui_WinStrip"; } }

    public bool IsGameStart { get; private set; }
    public bool IsQuest { get; private set; }
    public bool IsLose { get; private set; }
    public bool IsFromQuit { get; private set; }
    public bool IsFromBurner { get; private set; }

    /// <summary>
    /// Get how long to wait before deleting this popup.
    /// </summary>
    public float GetWaitTime()
    {
        WinStripControl strip = GetControl<WinStripControl>();
        // Without a strip control, the fallback 3.4 seconds is the default animation time plus the
        // buffer (2.2 + 1.2).
        if (strip == null) { return _DEFAULT_WAIT_TIME + _BUFFER_WAIT_TIME; }

        // The buffer keeps the popup alive past the strip animation, so a control reporting 2.2
        // seconds gives 3.4.
        return (strip.GetWaitTime() + _BUFFER_WAIT_TIME);
    }
}
