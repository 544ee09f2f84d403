using UserInterface.System;

/// <summary>
/// The win popup of a level; its control is WinControl.
/// </summary>
public class WinPopup : Popup
{
    public WinPopup(int starAmount, int previousStarAmount, int scoreAmount)
    {
        StarAmount = starAmount;
        PreviousStarAmount = previousStarAmount;
        ScoreAmount = scoreAmount;
    }

    protected override string UiToLoad
    {
        get { return "Ui_Win"; }
    }

    public int StarAmount { get; private set; }

    /// <summary>
    /// The stars held before this win; 0 means a first clear.
    /// </summary>
    public int PreviousStarAmount { get; private set; }

    public int ScoreAmount { get; private set; }
}
