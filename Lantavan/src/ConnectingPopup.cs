using System;
using SocialModule;
using UserInterface.System;

/// <summary>
/// Shows "connecting" while the social login or logout runs; its control is ConnectingControl, which
/// calls back in every case.
/// </summary>
public class ConnectingPopup : Popup
{
    private ConnectingPopup(bool connect, Action<Result> callback)
    {
        IsConnect = connect;
        Callback = callback;
    }

    public static Popup Connect(Action<Result> callback)
    {
        return new ConnectingPopup(true, callback);
    }

    public static Popup Disconnect(Action<Result> callback)
    {
        return new ConnectingPopup(false, callback);
    }

    protected override string UiToLoad
    {
        get { return "Ui_Connecting"; }
    }

    /// <summary>
    /// True for a login, false for a logout.
    /// </summary>
    public bool IsConnect { get; private set; }

    public Action<Result> Callback { get; private set; }
}
