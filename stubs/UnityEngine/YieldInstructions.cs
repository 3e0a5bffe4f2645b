// Stand-in for Unity's YieldInstruction, WaitForSeconds and Coroutine: what a coroutine may yield
// (see Coroutines.cs for how each one is waited for).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // a running coroutine; it is also the handle StartCoroutine returns
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float waitUntil;
        internal object waitFor;
        internal int lastFrame = -1;
        internal bool done;
    }
}
