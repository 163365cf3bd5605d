// Stand-in for the Unity engine (not the engine): behaviours with enabled state, coroutines and messages.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledField = true;
        /// <summary>OnEnable has run without a matching OnDisable.</summary>
        internal bool live;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (!(this is MonoBehaviour mb) || destroyed) return;
                if (value && awoken && gameObject.activeInHierarchy) PlayerLoop.Wake(this);
                else if (!value && live) { live = false; PlayerLoop.Call(mb, "OnDisable"); }
            }
        }
        public bool isActiveAndEnabled { get { return enabledField && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = PlayerLoop.FindMethod(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType) || m.GetParameters().Length != 0)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, (IEnumerator)m.Invoke(this, null));
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
