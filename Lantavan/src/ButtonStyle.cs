/// <summary>
/// The look of a popup button.
/// </summary>
public enum ButtonStyle
{
    Confirm,
    Reject
}
