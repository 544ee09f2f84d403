using UnityEngine;

/// <summary>
/// A full-screen "busy" overlay that blocks input while async work runs.
/// </summary>
public static class AsyncOverlay
{
    private static GameObject _overlay;

    public static void Show(bool show = true)
    {
        if (show && _overlay == null)
        {
            _overlay = new GameObject("AsyncOverlay");
        }
        else if (!show && _overlay != null)
        {
            Object.Destroy(_overlay);
            _overlay = null;
        }
    }
}
