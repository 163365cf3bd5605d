// Plain stand-in for the game engine's animation components (nothing animates; parameters are recorded).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    /// <summary>Keeps what is set: a trigger reads back through GetBool as true.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;

        // Kept outside the fields so a copy made by Instantiate starts with its own, empty set.
        private static readonly ConditionalWeakTable<Animator, Dictionary<string, bool>> allParameters = new ConditionalWeakTable<Animator, Dictionary<string, bool>>();
        private Dictionary<string, bool> parameters => allParameters.GetValue(this, _ => new Dictionary<string, bool>());

        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;

        /// <summary>Nothing animates, so a state jump has nothing to change.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
    }

    public class Animation : Behaviour { }
}
