using UnityEngine;
using UserInterface.States;

/// <summary>
/// Used to create a darkening effect in a level when tutorials are in progress.
/// </summary>
public static class TutorialDarkener
{
    private static GameObject _current;

    /// <summary>
    /// Replace whatever blocker by loading a new Blocker resource.
    /// </summary>
    /// <param name="resource">What image to load.</param>
    public static bool Create(string resource)
    {
        // Blockers load from "Blockers/<resource>". If it is missing, the method returns false and
        // the current blocker stays.
        var go = Resources.Load("Blockers/" + resource) as GameObject;
        if (go == null) { return false; }

        Replace(go);

        return IsActive();
    }

    /// <summary>
    /// Replace whatever blocker by loading a new Blocker resource.
    /// </summary>
    /// <param name="index">Level index to load.</param>
    public static bool Create(int index)
    {
        // For example, index 5 loads "Blockers/Level5".
        return Create("Level" + index);
    }

    /// <summary>
    /// Blockers have 2 states, active and non-active.
    /// </summary>
    public static void Remove()
    {
        if (_current == null) { return; }
        Object.Destroy(_current);
        _current = null;

        if (GameControl.Instance != null) { GameControl.Instance.SettingsHide(false); }
    }

    public static bool IsActive() { return _current != null; }

    /// <summary>
    /// Creates a blocker resource.
    /// </summary>
    /// <param name="resource">Lazy-loaded object to use as blocker.</param>
    private static void Replace(GameObject resource)
    {
        // Only one blocker exists at a time, and the settings button is shown and then hidden
        // again.
        Remove();

        _current = Object.Instantiate(resource);

        if (GameControl.Instance != null) { GameControl.Instance.SettingsHide(true); }
    }
}
