namespace Mediators.Tutorial
{
    /// <summary>
    /// Where the skip button of a set shows. Sets that give no position (None) cannot be skipped.
    /// </summary>
    public enum ScreenPos
    {
        None,
        BottomCenter
    }
}
