// Stand-in for Unity's coroutine scheduler (part of MonoBehaviour): runs coroutines. A coroutine runs at once up to its first yield, then once
// per frame when what it yielded is over: null (next frame), WaitForSeconds (scaled time), WWW (until done),
// a Coroutine (until it ends) or an IEnumerator (run inside, nested).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.stack.Push(routine);
            running.Add(co);
            Step(co);
            return co;
        }

        internal static void RunFrame()
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed) { Finish(co); continue; }
                if (co.lastFrame == Time.frameCount) continue;
                if (co.waitFor is WWW && !((WWW)co.waitFor).isDone) continue;
                if (co.waitFor is Coroutine && !((Coroutine)co.waitFor).done) continue;
                if (co.waitFor == null && Time.time < co.waitUntil) continue;
                Step(co);
            }
        }

        static void Step(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            co.waitFor = null;
            co.waitUntil = 0f;
            while (!co.done)
            {
                if (co.stack.Count == 0) { Finish(co); return; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Player.Report(e);
                    Finish(co);
                    return;
                }
                if (co.done) return; // stopped from inside
                if (!moved) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is WWW || y is Coroutine) co.waitFor = y;
                // Any other yielded value resumes on the next frame; in Unity, WaitForEndOfFrame
                // resumes later in the same frame.
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        internal static void Clear()
        {
            foreach (Coroutine co in running) co.done = true;
            running.Clear();
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running.ToArray())
                if (ReferenceEquals(co.owner, owner)) Finish(co);
        }
    }
}
