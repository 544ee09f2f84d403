using UnityEngine;

/// <summary>
/// The level map panel of the landing screen.
/// </summary>
public class LandingPanel : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;

    /// <summary>
    /// Plays the first-time fly-in over the map.
    /// </summary>
    public void PlayFirstFlyIn()
    {
        _animator.SetTrigger("FirstFlyIn");
    }
}
