using System;
using UserInterface.System;

/// <summary>
/// A tutorial tip. The index picks the tip's UI prefab ("Ui_Tip_<index>"); TipControl reads the
/// close trigger, the lock flags and the action to run when the tip closes.
/// </summary>
public class TipPopup : Popup
{
    #region Properties

    public int Index { get; private set; }
    public CloseTrigger Trigger { get; private set; }
    public Action OnRemove { get; private set; }
    public bool LockGameOnEntry { get; private set; }
    public bool LockGameOnExit { get; private set; }

    #endregion

    /// <summary>
    /// Leaves the game unlocked on entry and on exit.
    /// </summary>
    public TipPopup(int index, CloseTrigger trigger, Action onRemove = null)
        : this(index, trigger, false, false, onRemove)
    {
    }

    public TipPopup(int index, CloseTrigger trigger, bool lockGameOnEntry, bool lockGameOnExit, Action onRemove = null)
    {
        Index = index;
        Trigger = trigger;
        LockGameOnEntry = lockGameOnEntry;
        LockGameOnExit = lockGameOnExit;
        OnRemove = onRemove;
    }

    protected override string UiToLoad
    {
        get
        {
            return "Ui_Tip_" + Index;
        }
    }
}
