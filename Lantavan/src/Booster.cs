using UnityEngine;

/// <summary>
/// Template holding class for boosters.
/// </summary>
public class Booster<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    // Lazy instantiation.
    // Use singleton to make window-updates reachable.
    public static T Instance
    {
        get
        {
            // Created on first access, or again after the previous one was destroyed, on a new
            // "Booster-<type>" object.
            if (_instance == null)
            {
                var go = new GameObject(string.Format("Booster-{0}", typeof(T)));
                // A new component starts enabled, so for a booster that acts in OnEnable the first
                // access already starts it.
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Unity only calls OnEnable when the component goes from disabled to enabled, so applying
    /// during a run does nothing.
    /// </summary>
    public void Apply() { enabled = true; }
}
