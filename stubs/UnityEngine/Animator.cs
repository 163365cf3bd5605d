// Plain stand-in for the game engine's animation components (nothing animates; parameters and states are recorded).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    /// <summary>Keeps what is set: a trigger reads back through GetBool as true until ResetTrigger.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;

        // Kept outside the fields so a copy made by Instantiate starts with its own, empty set.
        private static readonly ConditionalWeakTable<Animator, Dictionary<string, object>> allParameters = new ConditionalWeakTable<Animator, Dictionary<string, object>>();
        private Dictionary<string, object> parameters => allParameters.GetValue(this, _ => new Dictionary<string, object>());

        private T Get<T>(string name) => parameters.TryGetValue(name, out object v) && v is T t ? t : default(T);

        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => Get<bool>(name);
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) => Get<float>(name);

        /// <summary>Nothing animates, so a state jump has nothing to change.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
    }

    public class Animation : Behaviour { }
}
