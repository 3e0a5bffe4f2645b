// Stand-in for Unity's prefab/asset-bundle loading: reads a VIEW, the text form of a prefab (README.md "Views"),
// into a template GameObject hierarchy that is outside the scene (no Awake) until it is Instantiate'd.
//   # comment
//   Root #Tag !inactive at (x,y,z): Comp1(field=value, ...), Comp2
//     Child: Comp             (two spaces of indent per level; a line without ':' has no components)
// Values: numbers, true/false, null, "strings", enum member names, (x,y) (x,y,z) (r,g,b,a), (w,h) for a Texture2D
// field (a blank texture of that size), [a, b] for arrays and Lists, @Name or @Path/To/Child for another object of
// the same file (a GameObject field gets the object, a Transform field its transform, another Component-typed field
// its component of that type).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Turns view text into a template GameObject tree. Parse reads each line that is not blank or
    /// a comment, and uses its two-space indent to take the parent from a stack holding the latest
    /// object at each depth. It reads the name, tag, inactive flag and position from the header,
    /// then attaches each listed component and sets its fields through reflection. Values
    /// containing @ wait in a pending list and are converted only after every line is read, so a
    /// reference may name an object that appears later in the file. Load caches templates by full
    /// path and parses again only once the cached template is destroyed. FindType caches lookups by
    /// name, misses included, so a type that appears after a failed lookup is still not found.
    /// </summary>
    public static class ViewLoader
    {
        static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // the template of the view file at `path` (read once, then cached)
        public static GameObject Load(string path)
        {
            string full = Path.GetFullPath(path);
            GameObject template;
            if (cache.TryGetValue(full, out template) && !template.destroyed) return template;
            template = Parse(File.ReadAllText(full), full);
            cache[full] = template;
            return template;
        }

        internal static void Clear() { cache.Clear(); }

        class Pending
        {
            public object target;
            public MemberInfo member;
            public string value;
            public int line;
        }

        // builds a template from view text; `source` names it in error messages
        public static GameObject Parse(string text, string source = "view")
        {
            List<GameObject> objects = new List<GameObject>();
            List<GameObject> stack = new List<GameObject>();
            List<Pending> refs = new List<Pending>();
            GameObject root = null;
            string[] lines = text.Replace("\r", "").Split('\n');
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n];
                string trimmed = line.Trim();
                if (trimmed.Length == 0 || trimmed.StartsWith("#")) continue;
                string where = source + ":" + (n + 1);
                int indent = 0;
                while (indent < line.Length && line[indent] == ' ') indent++;
                int depth = indent / 2;
                // An odd indent, a line more than one level deeper than the line before (depth 2
                // right under the root), or a second line at depth 0 all fail here.
                if (indent % 2 != 0 || depth > stack.Count || (depth == 0 && root != null))
                    throw new FormatException(where + ": bad indentation (two spaces per level, one root object)");

                int colon = TopLevelIndex(trimmed, ':');
                string header = colon < 0 ? trimmed : trimmed.Substring(0, colon);
                string comps = colon < 0 ? "" : trimmed.Substring(colon + 1).Trim();

                GameObject go = new GameObject("", false);
                ReadHeader(go, header, where);
                if (depth > 0) go.transform.SetParent(stack[depth - 1].transform, false);
                else root = go;
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                objects.Add(go);

                foreach (string comp in SplitTop(comps, ','))
                {
                    string c = comp.Trim();
                    if (c.Length == 0) continue;
                    int paren = c.IndexOf('(');
                    string typeName = (paren < 0 ? c : c.Substring(0, paren)).Trim();
                    Type type = FindType(typeName);
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                        throw new FormatException(where + ": unknown component " + typeName);
                    Component component = type == typeof(Transform) ? go.transform : go.AttachNew(type);
                    if (paren < 0) continue;
                    if (!c.EndsWith(")")) throw new FormatException(where + ": missing ')' after " + typeName);
                    foreach (string assign in SplitTop(c.Substring(paren + 1, c.Length - paren - 2), ','))
                    {
                        if (assign.Trim().Length == 0) continue;
                        int eq = assign.IndexOf('=');
                        if (eq < 0) throw new FormatException(where + ": expected field=value in " + assign.Trim());
                        string field = assign.Substring(0, eq).Trim();
                        string value = assign.Substring(eq + 1).Trim();
                        MemberInfo member = FindMember(type, field);
                        if (member == null) throw new FormatException(where + ": " + typeName + " has no field " + field);
                        if (value.Contains("@")) refs.Add(new Pending { target = component, member = member, value = value, line = n + 1 });
                        else SetMember(component, member, Convert(value, MemberType(member), null, where));
                    }
                }
            }
            if (root == null) throw new FormatException(source + ": no object");
            foreach (Pending p in refs)
            {
                string where = source + ":" + p.line;
                SetMember(p.target, p.member, Convert(p.value, MemberType(p.member), objects, where));
            }
            return root;
        }

        static void ReadHeader(GameObject go, string header, string where)
        {
            int at = header.IndexOf(" at (");
            if (header.StartsWith("at (")) at = 0;
            if (at >= 0)
            {
                int start = header.IndexOf('(', at);
                int end = header.IndexOf(')', start);
                if (end < 0) throw new FormatException(where + ": missing ')' after at (");
                go.transform.localPosition = (Vector3)Convert(header.Substring(start, end - start + 1), typeof(Vector3), null, where);
                header = header.Substring(0, at) + header.Substring(end + 1);
            }
            List<string> name = new List<string>();
            foreach (string word in header.Split(' '))
            {
                if (word.Length == 0) continue;
                if (word.StartsWith("#")) go.tag = word.Substring(1);
                else if (word == "!inactive") go.SetActiveQuiet(false);
                else name.Add(word);
            }
            go.name = string.Join(" ", name);
        }

        // a component type by name: the game's (global namespace) first, then UnityEngine's, then any
        static Type FindType(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            // Any failure to load the Game assembly is ignored, and the search goes on through
            // whatever assemblies are already loaded.
            try { Assembly.Load("Game"); } catch (Exception) { }
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in assemblies)
                if ((t = a.GetType(name)) != null) break;
            if (t == null)
                foreach (Assembly a in assemblies)
                    if ((t = a.GetType("UnityEngine." + name)) != null) break;
            if (t == null)
            {
                foreach (Assembly a in assemblies)
                {
                    Type[] all;
                    try { all = a.GetTypes(); } catch (ReflectionTypeLoadException) { continue; }
                    foreach (Type x in all)
                        if (x.Name == name && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
                    if (t != null) break;
                }
            }
            types[name] = t;
            return t;
        }

        static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null) return f;
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite) return p;
            }
            return null;
        }

        static Type MemberType(MemberInfo m)
        {
            return m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
        }

        static void SetMember(object target, MemberInfo m, object value)
        {
            if (m is FieldInfo) ((FieldInfo)m).SetValue(target, value);
            else ((PropertyInfo)m).SetValue(target, value);
        }

        static object Convert(string v, Type type, List<GameObject> objects, string where)
        {
            v = v.Trim();
            if (v == "null") return null;
            if (v.StartsWith("@"))
            {
                if (objects == null) throw new FormatException(where + ": reference " + v + " is not allowed here");
                GameObject go = Resolve(v.Substring(1).Trim(), objects);
                if (go == null) throw new FormatException(where + ": no object " + v + " in this view");
                if (type == typeof(GameObject) || type == typeof(Object) || type == typeof(object)) return go;
                if (type == typeof(Transform)) return go.transform;
                Component c = go.GetComponent(type);
                if (c == null) throw new FormatException(where + ": " + v + " has no " + type.Name);
                return c;
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                if (!v.StartsWith("[") || !v.EndsWith("]")) throw new FormatException(where + ": expected [..] for " + type.Name);
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                List<object> items = new List<object>();
                foreach (string item in SplitTop(v.Substring(1, v.Length - 2), ','))
                    if (item.Trim().Length > 0) items.Add(Convert(item, element, objects, where));
                if (type.IsArray)
                {
                    Array a = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object o in items) list.Add(o);
                return list;
            }
            if (type == typeof(string))
                return v.StartsWith("\"") ? Unquote(v, where) : v;
            if (type == typeof(bool))
            {
                if (v == "true") return true;
                if (v == "false") return false;
                throw new FormatException(where + ": expected true or false, not " + v);
            }
            if (type.IsEnum)
            {
                double number;
                if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    return Enum.ToObject(type, (long)number);
                // A qualified name such as Kind.Big is cut at its last dot and read as Big. A
                // number is cast to the enum even if no member has that value.
                string member = v.Substring(v.LastIndexOf('.') + 1);
                try { return Enum.Parse(type, member); }
                catch (ArgumentException) { throw new FormatException(where + ": " + type.Name + " has no member " + member); }
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                double number;
                if (!double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    throw new FormatException(where + ": expected a number, not " + v);
                return System.Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
            }
            if (v.StartsWith("(") && v.EndsWith(")") && type.IsValueType)
            {
                List<object> args = new List<object>();
                foreach (string part in v.Substring(1, v.Length - 2).Split(','))
                    args.Add(float.Parse(part.Trim(), CultureInfo.InvariantCulture));
                // the constructor of that many floats, else a longer one with zeros after
                foreach (ConstructorInfo ctor in type.GetConstructors())
                {
                    ParameterInfo[] ps = ctor.GetParameters();
                    if (ps.Length < args.Count || !Array.TrueForAll(ps, p => p.ParameterType == typeof(float))) continue;
                    // With two floats, a two-float constructor is chosen if the type has one. Only
                    // otherwise is the first longer all-float constructor used, with zeros
                    // appended, so (1,2) becomes (1,2,0).
                    if (ps.Length > args.Count && Array.Exists(type.GetConstructors(), c => c.GetParameters().Length == args.Count
                        && Array.TrueForAll(c.GetParameters(), p => p.ParameterType == typeof(float)))) continue;
                    while (args.Count < ps.Length) args.Add(0f);
                    return ctor.Invoke(args.ToArray());
                }
                throw new FormatException(where + ": " + type.Name + " cannot be made from " + v);
            }
            if (v.StartsWith("(") && v.EndsWith(")") && type == typeof(Texture2D))
            {
                string[] size = v.Substring(1, v.Length - 2).Split(',');
                if (size.Length == 2) return new Texture2D(int.Parse(size[0].Trim()), int.Parse(size[1].Trim()));
            }
            throw new FormatException(where + ": cannot read " + v + " as " + type.Name);
        }

        // @Name: the first object of that name; @A/B/C: below an object named A
        static GameObject Resolve(string path, List<GameObject> objects)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            foreach (GameObject go in objects)
            {
                if (go.name != parts[0]) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        static string Unquote(string v, string where)
        {
            if (v.Length < 2 || !v.EndsWith("\"")) throw new FormatException(where + ": unterminated string " + v);
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i < v.Length - 1; i++)
            {
                char c = v[i];
                if (c == '\\' && i + 1 < v.Length - 1)
                {
                    c = v[++i];
                    if (c == 'n') c = '\n';
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        // index of `ch` outside quotes and brackets, or -1
        static int TopLevelIndex(string s, char ch)
        {
            int level = 0;
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (quoted)
                {
                    if (c == '\\') i++;
                    else if (c == '"') quoted = false;
                    continue;
                }
                if (c == '"') quoted = true;
                else if (c == '(' || c == '[') level++;
                else if (c == ')' || c == ']') level--;
                else if (c == ch && level == 0) return i;
            }
            return -1;
        }

        // splits at `sep` outside quotes and brackets
        static List<string> SplitTop(string s, char sep)
        {
            List<string> parts = new List<string>();
            while (true)
            {
                int i = TopLevelIndex(s, sep);
                if (i < 0) { parts.Add(s); return parts; }
                parts.Add(s.Substring(0, i));
                s = s.Substring(i + 1);
            }
        }
    }
}
