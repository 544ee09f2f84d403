using UserInterface.System;

/// <summary>
/// The in-game debug panel.
/// </summary>
public class GameDebugPopup : Popup
{
    protected override string UiToLoad
    {
        get { return "Ui_GameDebug"; }
    }

    /// <summary>
    /// Opens the panel over the match.
    /// </summary>
    public static void SpawnSelf()
    {
        PopupMachine.Spawn(new GameDebugPopup(), true);
    }
}
