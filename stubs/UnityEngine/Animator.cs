// Plain stand-in for the game engine's animation components (nothing animates; parameters and states are recorded).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;
        public float normalizedTime { get; }

        internal AnimatorStateInfo(string stateName, float normalizedTime) { this.stateName = stateName; this.normalizedTime = normalizedTime; }

        public bool IsName(string name) => stateName == name;
    }

    /// <summary>Keeps what is set: a trigger reads back through GetBool as true until ResetTrigger.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;

        // Kept outside the fields so a copy made by Instantiate starts with its own, empty set.
        private static readonly ConditionalWeakTable<Animator, Dictionary<string, object>> allParameters = new ConditionalWeakTable<Animator, Dictionary<string, object>>();
        private Dictionary<string, object> parameters => allParameters.GetValue(this, _ => new Dictionary<string, object>());
        private string stateName;
        private float stateTime;

        private T Get<T>(string name) => parameters.TryGetValue(name, out object v) && v is T t ? t : default(T);

        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) => Get<int>(name);
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) => Get<float>(name);

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            this.stateName = stateName;
            stateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(stateName, stateTime);
    }

    public class Animation : Behaviour { }
}
