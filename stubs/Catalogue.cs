// Stand-in for Unity's prefab and scene assets (not a Unity API): reads the prefab catalogue, every embedded
// "Resources/*.txt" of the loaded assemblies, and builds prefabs (held outside the scene) for Resources.Load,
// Engine.Spawn and Engine.LoadScene. Syntax (the body of an entry is indented 2 spaces a nesting level):
//   prefab NAME                        a prefab; body lines: layer N, tag T, active false, pos x y z, scale x y z, rot x y z,
//     + Type field=value ...           a component and its fields or properties (any access)
//     child NAME                       a child object (reopened if it exists), its body indented 2 more
//       use PREFAB                     the child is a copy of that prefab
//   template NAME                      a reusable body; $1..$9 are replaced by the arguments of
//   prefab NAME = TEMPLATE args ...    a prefab built from it, further indented lines appended
//   scene NAME: PREFAB, PREFAB ...     the roots of a scene
// Values: 1.5, true, enum names (A|B for flags), text or "text with spaces", (x,y[,z]) vectors, (r,g,b[,a]) colors,
// @. (the root) or @Child/Path references (GameObject, Transform or the component of the field's type), [a b c] arrays,
// {field=value ...} [Serializable] class values, null. Unset object fields of game scripts get placeholder children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class CatalogueException : Exception
    {
        public CatalogueException(string message) : base(message) { }
    }

    public static class Catalogue
    {
        class Line
        {
            public string file;
            public int number;
            public int depth;
            public string text;
        }

        class Entry
        {
            public string kind;
            public string name;
            public Line header;
            public string template;
            public List<string> args = new List<string>();
            public List<Line> body = new List<Line>();
        }

        class Pending
        {
            public object target;
            public MemberInfo member;
            public Type type;
            public string value;
            public Line line;
        }

        class Build
        {
            public string prefab;
            public GameObject root;
            public List<Pending> refs = new List<Pending>();
            public List<Component> created = new List<Component>();
            public Dictionary<Component, HashSet<string>> set = new Dictionary<Component, HashSet<string>>();
        }

        static Dictionary<string, Entry> entries;
        static Dictionary<string, List<string>> scenes;
        static Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();
        static HashSet<string> building = new HashSet<string>();
        static Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        // ---- hooks ----

        internal static GameObject Prefab(string name)
        {
            Load();
            GameObject go;
            if (built.TryGetValue(name, out go)) { return go; }
            Entry e;
            if (!entries.TryGetValue(name, out e) || e.kind != "prefab") { return null; }
            if (building.Contains(name)) { throw Error(e.header, name, "prefab uses itself"); }
            building.Add(name);
            try
            {
                go = BuildPrefab(e);
            }
            finally
            {
                building.Remove(name);
            }
            built[name] = go;
            return go;
        }

        internal static List<string> SceneRoots(string scene)
        {
            Load();
            List<string> roots;
            if (!scenes.TryGetValue(scene, out roots)) { throw new CatalogueException("no scene '" + scene + "' in the catalogue"); }
            return roots;
        }

        internal static void ClearPrefabs()
        {
            built.Clear();
        }

        // ---- reading ----

        static void Load()
        {
            if (entries != null) { return; }
            entries = new Dictionary<string, Entry>();
            scenes = new Dictionary<string, List<string>>();
            try { Assembly.Load("Game"); }
            catch (Exception) { }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic) { continue; }
                string[] names = a.GetManifestResourceNames();
                Array.Sort(names, StringComparer.Ordinal);
                foreach (string res in names)
                {
                    if (!res.StartsWith("Resources/") || !res.EndsWith(".txt")) { continue; }
                    using (Stream s = a.GetManifestResourceStream(res))
                    using (StreamReader r = new StreamReader(s, Encoding.UTF8))
                    {
                        Parse(res, r.ReadToEnd());
                    }
                }
            }
        }

        static void Parse(string file, string text)
        {
            string[] lines = text.Replace("\r", "").Split('\n');
            Entry current = null;
            for (int i = 0; i < lines.Length; i++)
            {
                Line line = new Line();
                line.file = file;
                line.number = i + 1;
                string raw = StripComment(lines[i]).TrimEnd();
                if (raw.Trim().Length == 0) { continue; }
                int indent = 0;
                while (indent < raw.Length && raw[indent] == ' ') { indent++; }
                if (indent < raw.Length && raw[indent] == '\t') { throw Error(line, null, "tabs are not allowed for indentation"); }
                if (indent % 2 != 0) { throw Error(line, current == null ? null : current.name, "indentation must be a multiple of 2 spaces"); }
                line.depth = indent / 2;
                line.text = raw.Substring(indent);
                if (line.depth == 0)
                {
                    current = ParseHeader(line);
                    continue;
                }
                if (current == null) { throw Error(line, null, "indented line outside a prefab or template"); }
                int prev = current.body.Count == 0 ? 0 : current.body[current.body.Count - 1].depth;
                if (line.depth > prev + 1) { throw Error(line, current.name, "indented too deep"); }
                current.body.Add(line);
            }
        }

        static Entry ParseHeader(Line line)
        {
            List<string> w = Tokens(line.text);
            string kind = w[0];
            if (kind == "scene")
            {
                int colon = line.text.IndexOf(':');
                if (colon < 0) { throw Error(line, null, "expected 'scene NAME: ROOT, ROOT...'"); }
                string name = line.text.Substring(5, colon - 5).Trim();
                List<string> roots = new List<string>();
                foreach (string r in line.text.Substring(colon + 1).Split(','))
                {
                    if (r.Trim().Length > 0) { roots.Add(Unquote(r.Trim())); }
                }
                if (name.Length == 0) { throw Error(line, null, "scene without a name"); }
                if (scenes.ContainsKey(name)) { throw Error(line, null, "scene '" + name + "' defined twice"); }
                scenes[name] = roots;
                return null;
            }
            if ((kind != "prefab" && kind != "template") || w.Count < 2) { throw Error(line, null, "expected 'prefab NAME', 'template NAME' or 'scene NAME: ...'"); }
            Entry e = new Entry();
            e.kind = kind;
            e.name = Unquote(w[1]);
            e.header = line;
            if (w.Count > 2)
            {
                if (kind != "prefab" || w[2] != "=" || w.Count < 4) { throw Error(line, e.name, "expected 'prefab NAME = TEMPLATE ARGS...'"); }
                e.template = w[3];
                for (int i = 4; i < w.Count; i++) { e.args.Add(Unquote(w[i])); }
            }
            if (entries.ContainsKey(e.name)) { throw Error(line, e.name, "'" + e.name + "' defined twice"); }
            entries[e.name] = e;
            return e;
        }

        static string StripComment(string s)
        {
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '"') { quoted = !quoted; }
                if (s[i] == '#' && !quoted) { return s.Substring(0, i); }
            }
            return s;
        }

        // splits on blanks outside quotes, parentheses and brackets
        static List<string> Tokens(string s)
        {
            List<string> list = new List<string>();
            StringBuilder sb = new StringBuilder();
            int nest = 0;
            bool quoted = false;
            foreach (char c in s)
            {
                if (c == '"') { quoted = !quoted; }
                else if (!quoted && (c == '(' || c == '[' || c == '{')) { nest++; }
                else if (!quoted && (c == ')' || c == ']' || c == '}')) { nest--; }
                if ((c == ' ' || c == '\t') && !quoted && nest == 0)
                {
                    if (sb.Length > 0) { list.Add(sb.ToString()); sb.Length = 0; }
                    continue;
                }
                sb.Append(c);
            }
            if (sb.Length > 0) { list.Add(sb.ToString()); }
            return list;
        }

        static string Unquote(string s)
        {
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') { return s.Substring(1, s.Length - 2); }
            return s;
        }

        static CatalogueException Error(Line line, string prefab, string message)
        {
            string where = line.file + ":" + line.number;
            if (prefab != null) { where += " (prefab " + prefab + ")"; }
            return new CatalogueException(where + ": " + message + (line.text != null ? "\n  " + line.text : ""));
        }

        // ---- building ----

        static GameObject BuildPrefab(Entry e)
        {
            List<Line> body = new List<Line>();
            if (e.template != null)
            {
                Entry t;
                if (!entries.TryGetValue(e.template, out t) || t.kind != "template") { throw Error(e.header, e.name, "no template named '" + e.template + "'"); }
                foreach (Line l in t.body)
                {
                    Line c = new Line();
                    c.file = l.file;
                    c.number = l.number;
                    c.depth = l.depth;
                    c.text = Substitute(l, e);
                    body.Add(c);
                }
            }
            body.AddRange(e.body);

            Build b = new Build();
            b.prefab = e.name;
            string rootName = e.name.Substring(e.name.LastIndexOf('/') + 1);
            b.root = new GameObject(rootName, true);
            List<GameObject> stack = new List<GameObject>();
            stack.Add(b.root);
            foreach (Line line in body)
            {
                while (stack.Count > line.depth) { stack.RemoveAt(stack.Count - 1); }
                if (stack.Count < line.depth) { throw Error(line, e.name, "indented too deep"); }
                GameObject go = stack[stack.Count - 1];
                try
                {
                    GameObject child = Apply(b, go, line);
                    if (child != null && line.text.StartsWith("use")) { stack[stack.Count - 1] = child; }
                    else if (child != null) { stack.Add(child); }
                }
                catch (CatalogueException) { throw; }
                catch (Exception x)
                {
                    throw Error(line, e.name, x.Message);
                }
            }
            foreach (Component c in b.created.ToArray()) { Autofill(b, c, 0); }
            foreach (Pending p in b.refs) { Resolve(b, p); }
            return b.root;
        }

        static string Substitute(Line l, Entry e)
        {
            StringBuilder sb = new StringBuilder();
            string s = l.text;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '$' && i + 1 < s.Length && s[i + 1] >= '1' && s[i + 1] <= '9')
                {
                    int n = s[i + 1] - '1';
                    if (n >= e.args.Count) { throw Error(l, e.name, "template argument $" + (n + 1) + " not given"); }
                    sb.Append(e.args[n]);
                    i++;
                    continue;
                }
                sb.Append(s[i]);
            }
            return sb.ToString();
        }

        // one body line applied to go; returns the child it opens, if any
        static GameObject Apply(Build b, GameObject go, Line line)
        {
            List<string> w = Tokens(line.text);
            string key = w[0];
            if (key == "child")
            {
                if (w.Count != 2) { throw Error(line, b.prefab, "expected 'child NAME'"); }
                string name = Unquote(w[1]);
                foreach (Transform t in go.transformValue.children)
                {
                    if (t.gameObjectValue.objectName == name) { return t.gameObjectValue; }
                }
                GameObject child = new GameObject(name, true);
                child.transformValue.parentValue = go.transformValue;
                go.transformValue.children.Add(child.transformValue);
                return child;
            }
            if (key == "use")
            {
                if (w.Count != 2) { throw Error(line, b.prefab, "expected 'use PREFAB'"); }
                Transform parent = go.transformValue.parentValue;
                if (parent == null) { throw Error(line, b.prefab, "'use' belongs inside a child"); }
                GameObject other = Prefab(Unquote(w[1]));
                if (other == null) { throw Error(line, b.prefab, "no prefab named '" + w[1] + "'"); }
                GameObject copy = Engine.Instantiate(other, false, null);
                copy.objectName = go.objectName;
                int index = parent.children.IndexOf(go.transformValue);
                parent.children[index] = copy.transformValue;
                copy.transformValue.parentValue = parent;
                foreach (Transform t in go.transformValue.children.ToArray())
                {
                    t.parentValue = copy.transformValue;
                    copy.transformValue.children.Add(t);
                }
                foreach (Component c in go.components)
                {
                    if (c is Transform) { continue; }
                    c.gameObjectValue = copy;
                    copy.components.Add(c);
                }
                go.destroyed = true;
                return copy;
            }
            if (key == "+")
            {
                if (w.Count < 2) { throw Error(line, b.prefab, "expected '+ TYPE field=value...'"); }
                Type type = FindType(w[1]);
                if (type == null || !typeof(Component).IsAssignableFrom(type)) { throw Error(line, b.prefab, "unknown component type '" + w[1] + "'"); }
                if (type.IsAbstract) { throw Error(line, b.prefab, "'" + w[1] + "' is abstract"); }
                Component c = null;
                foreach (Component existing in go.components)
                {
                    if (existing.GetType() == type) { c = existing; }
                }
                if (c == null)
                {
                    int before = go.components.Count;
                    c = Engine.AddComponent(go, type, false);
                    for (int i = before; i < go.components.Count; i++) { b.created.Add(go.components[i]); }
                }
                for (int i = 2; i < w.Count; i++)
                {
                    int eq = w[i].IndexOf('=');
                    if (eq <= 0) { throw Error(line, b.prefab, "expected field=value, got '" + w[i] + "'"); }
                    SetMember(b, c, w[i].Substring(0, eq), w[i].Substring(eq + 1), line);
                }
                return null;
            }
            if (w.Count < 2) { throw Error(line, b.prefab, "unknown line"); }
            if (key == "layer" && w.Count == 2) { go.layer = int.Parse(w[1], CultureInfo.InvariantCulture); }
            else if (key == "tag" && w.Count == 2) { go.tag = Unquote(w[1]); }
            else if (key == "active" && w.Count == 2) { go.activeSelfValue = bool.Parse(w[1]); }
            else if (key == "pos") { go.transformValue.localPosition = Vector(w, line, b); }
            else if (key == "scale") { go.transformValue.localScale = Vector(w, line, b); }
            else if (key == "rot") { go.transformValue.localEulerAngles = Vector(w, line, b); }
            else { throw Error(line, b.prefab, "unknown line"); }
            return null;
        }

        static Vector3 Vector(List<string> w, Line line, Build b)
        {
            string s = w.Count == 2 ? w[1].Trim('(', ')') : string.Join(",", w.GetRange(1, w.Count - 1).ToArray());
            float[] f = Numbers(s);
            if (f.Length < 2 || f.Length > 3) { throw Error(line, b.prefab, "expected 2 or 3 numbers"); }
            return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f);
        }

        static float[] Numbers(string s)
        {
            string[] parts = s.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float[] f = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++) { f[i] = float.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture); }
            return f;
        }

        internal static Type FindType(string name)
        {
            Type t;
            if (typeCache.TryGetValue(name, out t)) { return t; }
            List<Assembly> all = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            // the game first, then the stand-ins, then the rest
            all.Sort(delegate (Assembly a, Assembly b) { return Rank(a).CompareTo(Rank(b)); });
            foreach (Assembly a in all)
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException x) { types = x.Types; }
                foreach (Type c in types)
                {
                    if (c != null && c.Name == name)
                    {
                        t = c;
                        break;
                    }
                }
                if (t != null) { break; }
            }
            typeCache[name] = t;
            return t;
        }

        static int Rank(Assembly a)
        {
            string n = a.GetName().Name;
            return n == "Game" ? 0 : (a == typeof(Engine).Assembly ? 1 : 2);
        }

        static void SetMember(Build b, Component c, string name, string value, Line line)
        {
            MemberInfo m = null;
            Type mt = null;
            // Unity fills only public or [SerializeField] fields from prefab data, and never
            // properties. This stub sets any instance field or settable property of any access,
            // searching the component's type first and then its base types.
            for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) { m = f; mt = f.FieldType; break; }
                PropertyInfo p = t.GetProperty(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (p != null && p.GetSetMethod(true) != null) { m = p; mt = p.PropertyType; }
            }
            if (m == null) { throw Error(line, b.prefab, c.GetType().Name + " has no field or property '" + name + "'"); }
            HashSet<string> set;
            if (!b.set.TryGetValue(c, out set)) { set = new HashSet<string>(); b.set[c] = set; }
            set.Add(name);
            if (value != "null" && NeedsRefs(mt))
            {
                Pending p = new Pending();
                p.target = c;
                p.member = m;
                p.type = mt;
                p.value = value;
                p.line = line;
                b.refs.Add(p);
                return;
            }
            SetValue(c, m, Convert(value, mt, line, b));
        }

        static bool NeedsRefs(Type t)
        {
            if (typeof(Object).IsAssignableFrom(t) || t.IsInterface) { return true; }
            Type et = ElementType(t);
            return et != null && (typeof(Object).IsAssignableFrom(et) || et.IsInterface || (et.IsClass && et != typeof(string)));
        }

        static Type ElementType(Type t)
        {
            if (t.IsArray) { return t.GetElementType(); }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { return t.GetGenericArguments()[0]; }
            return null;
        }

        static void SetValue(object target, MemberInfo m, object v)
        {
            if (m is FieldInfo) { ((FieldInfo)m).SetValue(target, v); }
            else { ((PropertyInfo)m).SetValue(target, v, null); }
        }

        static object Convert(string s, Type t, Line line, Build b)
        {
            if (s == "null")
            {
                if (t.IsValueType) { throw Error(line, b.prefab, "null for a " + t.Name); }
                return null;
            }
            Type et = ElementType(t);
            if (et != null)
            {
                if (!s.StartsWith("[") || !s.EndsWith("]")) { throw Error(line, b.prefab, "expected an array [a b c] for " + t.Name); }
                List<string> items = Tokens(s.Substring(1, s.Length - 2));
                IList list = t.IsArray ? (IList)Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++)
                {
                    object v = Convert(items[i], et, line, b);
                    if (t.IsArray) { list[i] = v; } else { list.Add(v); }
                }
                return list;
            }
            try
            {
                if (typeof(Object).IsAssignableFrom(t) || t.IsInterface) { return Reference(s, t, line, b); }
                if (t == typeof(string)) { return Unquote(s); }
                if (t == typeof(bool)) { return bool.Parse(s); }
                if (t.IsEnum) { return Enum.Parse(t, s.Replace('|', ','), false); }
                if (s.StartsWith("{") && s.EndsWith("}") && t.IsClass)
                {
                    // a [Serializable] class value: {field=value field=value}
                    object o = Activator.CreateInstance(t);
                    foreach (string pair in Tokens(s.Substring(1, s.Length - 2)))
                    {
                        int eq = pair.IndexOf('=');
                        FieldInfo f = eq > 0 ? t.GetField(pair.Substring(0, eq)) : null;
                        if (f == null) { throw new FormatException(t.Name + " has no field '" + pair + "'"); }
                        f.SetValue(o, Convert(pair.Substring(eq + 1), f.FieldType, line, b));
                    }
                    return o;
                }
                if (t.IsPrimitive) { return System.Convert.ChangeType(double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture); }
                if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color))
                {
                    if (!s.StartsWith("(") || !s.EndsWith(")")) { throw new FormatException("expected (x,y...)"); }
                    float[] f = Numbers(s.Substring(1, s.Length - 2));
                    if (t == typeof(Vector2) && f.Length == 2) { return new Vector2(f[0], f[1]); }
                    if (t == typeof(Vector3) && (f.Length == 2 || f.Length == 3)) { return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f); }
                    if (t == typeof(Color) && (f.Length == 3 || f.Length == 4)) { return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f); }
                    throw new FormatException("wrong number of components");
                }
            }
            catch (CatalogueException) { throw; }
            catch (Exception x)
            {
                throw Error(line, b.prefab, "bad value '" + s + "' for a " + t.Name + ": " + x.Message);
            }
            throw Error(line, b.prefab, "values of type " + t.Name + " cannot be written in the catalogue");
        }

        static object Reference(string s, Type t, Line line, Build b)
        {
            if (!s.StartsWith("@")) { throw Error(line, b.prefab, "expected a reference @path for a " + t.Name); }
            string path = s.Substring(1);
            Transform at = b.root.transformValue;
            if (path != "." && path.Length > 0) { at = at.Find(Unquote(path)); }
            if (at == null) { throw Error(line, b.prefab, "no object at path '" + path + "'"); }
            if (t == typeof(GameObject) || t == typeof(Object)) { return at.gameObjectValue; }
            Component c = at.gameObjectValue.GetComponent(t);
            if (c == null) { throw Error(line, b.prefab, "object '" + path + "' has no " + t.Name); }
            return c;
        }

        static void Resolve(Build b, Pending p)
        {
            SetValue(p.target, p.member, Convert(p.value, p.type, p.line, b));
        }

        // unset serialized fields of game scripts: object fields get a placeholder child, arrays are empty,
        // strings "" (as Unity's serializer leaves them)
        static void Autofill(Build b, Component c, int depth)
        {
            if (c.GetType().Assembly == typeof(Engine).Assembly) { return; }
            HashSet<string> set;
            b.set.TryGetValue(c, out set);
            foreach (FieldInfo f in Engine.SerializedFields(c.GetType()))
            {
                if ((set != null && set.Contains(f.Name)) || f.GetValue(c) != null) { continue; }
                Type t = f.FieldType;
                if (t == typeof(string)) { f.SetValue(c, ""); }
                else if (t.IsArray) { f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0)); }
                else if (ElementType(t) != null) { f.SetValue(c, Activator.CreateInstance(t)); }
                else if (typeof(Object).IsAssignableFrom(t) && depth < 3)
                {
                    // Unity leaves an unassigned object reference field null. This stub instead
                    // gives it a new child object named after the field, nested at most three
                    // levels deep, holding a component of the field's type, with a BoxCollider2D
                    // for a Collider2D field.
                    GameObject child = new GameObject(f.Name, true);
                    child.transformValue.parentValue = c.transform;
                    c.transform.children.Add(child.transformValue);
                    if (t == typeof(GameObject)) { f.SetValue(c, child); continue; }
                    if (t == typeof(Transform)) { f.SetValue(c, child.transformValue); continue; }
                    Type ct = t == typeof(Collider2D) ? typeof(BoxCollider2D) : t;
                    if (!typeof(Component).IsAssignableFrom(ct) || ct.IsAbstract) { continue; }
                    int before = child.components.Count;
                    Engine.AddComponent(child, ct, false);
                    f.SetValue(c, child.GetComponent(t));
                    for (int i = before; i < child.components.Count; i++) { Autofill(b, child.components[i], depth + 1); }
                }
                else if (!typeof(Object).IsAssignableFrom(t) && t.IsClass && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    f.SetValue(c, Activator.CreateInstance(t));
                }
            }
        }
    }
}
