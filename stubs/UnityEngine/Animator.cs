// Stand-in for UnityEngine.Animator: a state-machine animation player; records its parameters only.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plays animation state machines. Here it only records the parameters it is given.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private readonly HashSet<string> _triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            _triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }
    }
}
