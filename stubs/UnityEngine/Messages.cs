// Stand-in for Unity's message sending (part of MonoBehaviour): finds a script's message methods (Update, OnClick, ...) by name,
// public or private, in the class or its bases, and calls them with no or one argument.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            MethodInfo any = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    int n = m.GetParameters().Length;
                    if (n > 1) continue;
                    if ((n == 1) == withArg) { found = m; break; }
                    if (any == null) any = m;
                }
            }
            if (found == null) found = any;
            cache[key] = found;
            return found;
        }

        internal static bool Has(Component target, string name) { return Find(target.GetType(), name, false) != null; }

        // calls the method if there is one; returns what it returned (an IEnumerator for a coroutine)
        internal static object Call(Component target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, arg != null);
            if (m == null) return null;
            return Invoke(target, m, arg);
        }

        internal static object Invoke(Component target, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
                else if (arg != null && !pt.IsInstanceOfType(arg) && arg is IConvertible && typeof(IConvertible).IsAssignableFrom(pt))
                    arg = pt.IsEnum ? Enum.ToObject(pt, arg) : Convert.ChangeType(arg, pt);
                args = new object[] { arg };
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Player.Report(e.InnerException ?? e);
                return null;
            }
        }

        // SendMessage: every script on the object that has the method gets it
        internal static bool Send(GameObject go, string name, object arg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Find(c.GetType(), name, arg != null);
                if (m == null) continue;
                received = true;
                object r = Invoke(c, m, arg);
                if (r is System.Collections.IEnumerator) Coroutines.Start((MonoBehaviour)c, (System.Collections.IEnumerator)r);
            }
            return received;
        }
    }
}
