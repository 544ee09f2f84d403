/*
 * Static gate over Unity autorotation: portrait and landscape are each turned on or off, and each
 * flipped variant (landscape right, portrait upside down) is enabled only when both its own flag
 * and the main flag are true. Setting a flipped flag re-applies the main status so the change
 * reaches Screen at once. Start pushes the stored flags to Screen, so values set before any
 * instance existed are applied.
 */
using UnityEngine;

/// <summary>
/// Allows the setting of screen orientations while
/// storing the desired outcome when FTUE is complete.
/// </summary>
public class ScreenRotation:MonoBehaviour
{
    /// <summary>
    /// Defaults allow portrait only, with flipped landscape pre-approved for when landscape is
    /// later allowed.
    /// </summary>
    private static bool _allowLandscape = false;
    private static bool _allowFlippedLandscape = true;
    public static bool AllowLandscape
    {
        get
        {
            return _allowLandscape;
        }
        set
        {
            SetLandscapeStatus(value);
        }
    }
    public static bool AllowFlippedLandscape
    {
        get
        {
            return _allowFlippedLandscape;
        }
        set
        {
            _allowFlippedLandscape = value;
            SetLandscapeStatus(_allowLandscape);
        }
    }
    private static bool _allowPortrait = true;
    public static bool AllowPortrait
    {
        get
        {
            return _allowPortrait;
        }
        set
        {
            SetPortraitStatus(value);
        }
    }
    private static bool _allowFlippedPortrait = false;
    public static bool AllowFlippedPortrait
    {
        get
        {
            return _allowFlippedPortrait;
        }
        set
        {
            _allowFlippedPortrait = value;
            SetPortraitStatus(_allowPortrait);
        }
    }
    private static void SetLandscapeStatus(bool isAllowed)
    {
        _allowLandscape = isAllowed;
        Screen.autorotateToLandscapeLeft = isAllowed;
        Screen.autorotateToLandscapeRight = _allowFlippedLandscape && isAllowed;
    }

    private static void SetPortraitStatus(bool isAllowed)
    {
        _allowPortrait = isAllowed;
        Screen.autorotateToPortrait = isAllowed;
        Screen.autorotateToPortraitUpsideDown = _allowFlippedPortrait && isAllowed;
    }
    private void Start()
    {
            SetLandscapeStatus(_allowLandscape);
            SetPortraitStatus(_allowPortrait);
    }
}
