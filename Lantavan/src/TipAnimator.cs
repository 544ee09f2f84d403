using UnityEngine;

/// <summary>
/// Sits on a tip's extension prefab and starts the animation the tip names.
/// </summary>
public class TipAnimator : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;

    /// <summary>
    /// Starts the named animation by setting it as a trigger. An empty name leaves the prefab's
    /// idle animation. The flag is false at the only caller and is not used.
    /// </summary>
    public void InitAnimation(string animationName, bool flag)
    {
        if (string.IsNullOrEmpty(animationName))
        {
            return;
        }

        if (_animator != null)
        {
            _animator.SetTrigger(animationName);
        }
    }
}
