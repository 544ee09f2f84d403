using UnityEngine;

/// <summary>
/// Loads the music of the match.
/// </summary>
public class SoundPackageLoader : MonoBehaviour
{
    private const string _FIELD_MUSIC = "FieldMusic";

    private static SoundPackageLoader _instance;

    /// <summary>
    /// Created on first use.
    /// </summary>
    public static SoundPackageLoader Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("SoundPackageLoader").AddComponent<SoundPackageLoader>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Restarts the match music, before a level restarts.
    /// </summary>
    public void ReloadFieldMusic()
    {
        AudioController.Instance.PlayMusic(_FIELD_MUSIC);
    }
}
