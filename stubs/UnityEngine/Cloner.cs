// Stand-in for Unity's Object.Instantiate cloning. Copies a GameObject with all its children and components; field
// values are copied by reflection, and every reference (also inside arrays and Lists) to an object or component
// of the original hierarchy is re-pointed to its counterpart in the copy. Like Unity, a script's private fields
// are not copied (unless the original is a view template that never ran), and Dictionaries, HashSets, delegates
// and readonly fields keep what the new component's constructor gave them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if (src == null && original is Component) src = ((Component)original).gameObject;
            if (src == null) return original.ShallowCopy();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(src, null, map);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            root.transform.SetInScene(true);
            Player.ActiveChanged(root, false);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, GameObject parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(src.name, false);
            copy.tag = src.tag;
            copy.SetActiveQuiet(src.activeSelf);
            map[src] = copy;
            Transform st = src.transform, ct = copy.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            if (parent != null) ct.SetParent(parent.transform, false);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = copy.AttachNew(c.GetType());
                if (c is Behaviour) ((Behaviour)nc).SetEnabledQuiet(((Behaviour)c).enabled);
                map[c] = nc;
            }
            foreach (Transform child in st.children) CopyTree(child.gameObject, copy, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool template = !from.gameObject.inScene;
            Assembly stubs = typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool standIn = t.Assembly == stubs;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !Copyable(f.FieldType)) continue;
                    // Non-public fields of game classes are skipped even when marked
                    // [SerializeField]; Unity copies such fields on Instantiate, because it clones
                    // through its serializer.
                    if (!f.IsPublic && !standIn && !template) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
                }
            }
        }

        static bool Copyable(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsGenericType)
            {
                Type g = t.GetGenericTypeDefinition();
                if (g == typeof(Dictionary<,>) || g == typeof(HashSet<>)) return false;
            }
            return true;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || depth > 8) return v;
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) list.Add(CopyValue(e, map, depth + 1));
                return list;
            }
            // a [Serializable] class of the game: copied member by member, as Unity serialises it
            if (t.IsClass && t.IsSerializable && t.Namespace == null)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                    foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            // Any other object that reaches here, such as a [Serializable] class declared in a
            // namespace or a class that is not serializable, is shared with the original by
            // reference; Unity copies every [Serializable] class member by member and does not
            // copy fields of other classes.
            return v;
        }
    }
}
