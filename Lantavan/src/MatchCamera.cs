using UnityEngine;

/// <summary>
/// The camera over the board. It shows the booster overlay while a booster runs.
/// </summary>
public class MatchCamera : MonoBehaviour
{
    [SerializeField]
    private GameObject _boosterOverlay;

    public static MatchCamera Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void SetBoosterOverlay(bool on)
    {
        _boosterOverlay.SetActive(on);
    }
}
