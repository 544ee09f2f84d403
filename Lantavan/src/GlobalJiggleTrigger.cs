using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registers its object under a key while active, so code elsewhere can start the attention jiggle of
/// every object registered under that key.
/// </summary>
public class GlobalJiggleTrigger : MonoBehaviour
{
    private static readonly Dictionary<string, List<GlobalJiggleTrigger>> _registered = new Dictionary<string, List<GlobalJiggleTrigger>>();

    [SerializeField]
    private string _key;

    [SerializeField]
    private Animator _animator;

    private void OnEnable()
    {
        if (!_registered.ContainsKey(_key))
        {
            _registered[_key] = new List<GlobalJiggleTrigger>();
        }
        _registered[_key].Add(this);
    }

    private void OnDisable()
    {
        _registered[_key].Remove(this);
    }

    public static void StartJiggle(string key)
    {
        List<GlobalJiggleTrigger> triggers;
        if (!_registered.TryGetValue(key, out triggers))
        {
            return;
        }

        for (int i = 0; i < triggers.Count; i++)
        {
            triggers[i]._animator.SetTrigger("Jiggle");
        }
    }
}
