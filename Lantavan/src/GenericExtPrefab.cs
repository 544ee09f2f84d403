using UnityEngine;

/// <summary>
/// An extension prefab placed inside a popup (a tip or a generic popup), with its own open and close
/// animation.
/// </summary>
public class GenericExtPrefab : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;

    public void TriggerOpen()
    {
        _animator.SetTrigger("Open");
    }

    public void TriggerClose()
    {
        _animator.SetTrigger("Close");
    }
}
