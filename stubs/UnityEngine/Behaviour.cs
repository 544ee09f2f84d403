// Stand-in for UnityEngine.Behaviour: a component that can be enabled or disabled.
namespace UnityEngine
{
    /// <summary>
    /// A component that can be switched off. Changing <see cref="enabled"/> runs OnEnable/OnDisable only on a real
    /// change while the object is active.
    /// </summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;

        /// <summary>
        /// Whether the behaviour is on (Update and OnGUI run only then).
        /// </summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                Scene.Refresh(this);
            }
        }

        internal override bool EnabledSelf
        {
            get { return _enabled; }
        }
    }
}
