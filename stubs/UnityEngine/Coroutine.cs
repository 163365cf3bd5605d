// Stand-in for the Unity engine (not the engine): coroutine handle and the things a coroutine can wait for.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object current;
        internal int seq, yieldFrame;
        internal double resumeAt;
        internal Coroutine() { }
    }
}
