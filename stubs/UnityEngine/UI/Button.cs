// Stand-in for UnityEngine.UI.Button: a UI push button (its taps arrive through the player's tap command).
namespace UnityEngine.UI
{
    /// <summary>
    /// A push button.
    /// </summary>
    public class Button : Selectable
    {
    }
}
