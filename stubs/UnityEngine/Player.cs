// Stand-in for Unity's player loop: the host (example/ or a test) calls Player.Tick(seconds) once per frame.
// A frame: Time advances, Start (once, before the first Update), FixedUpdate (once a frame), Update, due Invokes,
// coroutines, LateUpdate, the 2D physics step, the Destroys that are due, then OnGUI. Awake/OnEnable/OnDisable/
// OnDestroy are sent when objects are added, (de)activated, enabled/disabled or destroyed. An exception in a script is
// printed (as Unity logs it), kept in Player.Errors, and the frame goes on.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Player
    {
        // exceptions thrown by the game's scripts (tests may check it is empty)
        public static readonly List<Exception> Errors = new List<Exception>();

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();

        // one frame of `seconds` real time
        public static void Tick(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            // Time.deltaTime is taken straight from the scaled frame time with no cap, whereas
            // Unity limits it to Time.maximumDeltaTime, which is a third of a second by default.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started || !mb.awoken || !Runs(mb)) continue;
                mb.started = true;
                object r = Messages.Call(mb, "Start", null);
                if (r is System.Collections.IEnumerator) Coroutines.Start(mb, (System.Collections.IEnumerator)r);
            }
            // FixedUpdate runs exactly once per Tick here, with the variable frame time. Unity
            // instead runs it on a fixed timestep, zero or more times a frame, before Update.
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Runs(mb)) Messages.Call(mb, "FixedUpdate", null);
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Runs(mb)) Messages.Call(mb, "Update", null);
            RunInvokes();
            Coroutines.RunFrame();
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Runs(mb)) Messages.Call(mb, "LateUpdate", null);
            // 2D physics is stepped once, after LateUpdate, by the frame's scaled deltaTime. Unity
            // steps it inside its fixed-update loop, just after each FixedUpdate, by the fixed
            // timestep.
            Physics2D.Step(Time.deltaTime);
            RunDestroys();
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Runs(mb)) Messages.Call(mb, "OnGUI", null);
            GUI.EndFrame();
            Input.EndFrame();
        }

        // runs frames of `step` seconds until `seconds` have passed
        public static void Run(float seconds, float step = 1f / 30f)
        {
            int frames = (int)Math.Round(seconds / step);
            for (int i = 0; i < frames; i++) Tick(step);
        }

        // for tests: forgets every object (no messages sent), Invoke, coroutine, pending Destroy, key, touch,
        // GUI press, the cached views and the errors, and sets the clock back to 0
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            GameObject.all.Clear();
            invokes.Clear();
            destroys.Clear();
            Coroutines.Clear();
            ViewLoader.Clear();
            Input.Clear();
            GUI.EndFrame();
            Errors.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy;
        }

        // the scripts of the scene's objects, in creation order (a copy: the loop may add or remove some)
        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.inScene || go.destroyed) continue;
                foreach (Component c in go.components)
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            }
            return list;
        }

        internal static IEnumerable<Object> SceneObjects(Type type)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        // Awake then OnEnable for a script whose object is active
        internal static void Awaken(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.awoken) return;
            mb.awoken = true;
            Messages.Call(mb, "Awake", null);
            if (!mb.destroyed && mb.enabled && mb.go.activeInHierarchy) Messages.Call(mb, "OnEnable", null);
        }

        // after something changed go's activeInHierarchy: send Awake/OnEnable or OnDisable down the hierarchy
        internal static void ActiveChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (before == after) return;
            if (after) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (!mb.awoken) Awaken(mb);
                else if (mb.enabled && go.activeInHierarchy) Messages.Call(mb, "OnEnable", null);
            }
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                Coroutines.StopAll(mb);
                if (mb.awoken && mb.enabled) Messages.Call(mb, "OnDisable", null);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.destroyed || !mb.go.activeInHierarchy) return;
            if (!mb.awoken) { Awaken(mb); return; }
            Messages.Call(mb, mb.enabled ? "OnEnable" : "OnDisable", null);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            InvokeEntry e = new InvokeEntry();
            e.owner = owner;
            e.method = method;
            e.due = Time.time + time;
            e.repeat = repeat;
            invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || e.due > Time.time) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (e.repeat < 0f) invokes.Remove(e);
                else e.due += Math.Max(e.repeat, 1e-4f);
                Messages.Call(e.owner, e.method, null);
            }
        }

        internal static void ScheduleDestroy(Object obj, float due)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, due));
        }

        static void RunDestroys()
        {
            for (int round = 0; round < 10; round++)
            {
                List<Object> due = new List<Object>();
                foreach (var d in destroys.ToArray())
                    if (d.Value <= Time.time) { due.Add(d.Key); destroys.Remove(d); }
                if (due.Count == 0) return;
                foreach (Object o in due) DestroyNow(o);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                bool wasActive = go.activeInHierarchy;
                Transform p = go.transform.parent;
                if (p != null) p.children.Remove(go.transform);
                DestroyTree(go, wasActive);
                return;
            }
            Component c = obj as Component;
            if (c is Transform) return; // Unity refuses to destroy a Transform
            if (c != null)
            {
                DestroyComponent(c, c.go.activeInHierarchy);
                c.go.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyTree(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject, active && child.gameObject.activeSelf);
            go.destroyed = true;
            GameObject.all.Remove(go);
        }

        static void DestroyComponent(Component c, bool active)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (active && mb.awoken && mb.enabled) Messages.Call(mb, "OnDisable", null);
                if (mb.awoken) Messages.Call(mb, "OnDestroy", null);
                Coroutines.StopAll(mb);
                CancelInvoke(mb, null);
            }
            c.destroyed = true;
        }
    }
}
