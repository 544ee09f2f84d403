// Stand-in for UnityEngine.Animator: a state-machine animation player; records its parameters and state only.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plays animation state machines. Here it only records the parameters it is given and the state asked for.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private readonly HashSet<string> _triggers = new HashSet<string>();
        private string _state;

        public void SetTrigger(string name)
        {
            _triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return _bools.TryGetValue(name, out value) && value;
        }

        /// <summary>
        /// Switches to the named state.
        /// </summary>
        public void Play(string stateName)
        {
            _state = stateName;
            _triggers.Clear();
        }
    }
}
