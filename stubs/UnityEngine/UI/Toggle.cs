// Stand-in for UnityEngine.UI.Toggle: a UI on/off switch.
namespace UnityEngine.UI
{
    /// <summary>
    /// An on/off switch.
    /// </summary>
    public class Toggle : Selectable
    {
        /// <summary>
        /// Whether the switch is on.
        /// </summary>
        public bool isOn { get; set; }
    }
}
