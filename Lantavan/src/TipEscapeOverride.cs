using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Put on a tip's object to replace its Back/Escape handling with the wired action.
/// </summary>
public class TipEscapeOverride : MonoBehaviour
{
    public UnityEvent onEscape;

    public void EscapeOverride()
    {
        if (onEscape != null)
        {
            onEscape.Invoke();
        }
    }
}
