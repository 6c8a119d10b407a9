// Stand-in for the Unity player loop (not a Unity API): the scene, the frame loop, message dispatch, coroutines,
// Instantiate/Destroy and level loading. Hosts and tests drive it through the public members of Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step is one frame of exactly this length and runs FixedUpdate and Update once
        /// each. In Unity, frame time varies and FixedUpdate can run zero or several times in one
        /// frame.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal static List<GameObject> sceneObjects = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Object> pendingDestroy = new List<Object>();
        static string pendingLevel;
        internal static int frameCount;
        internal static double time;

        public static event Action OnReset;
        public static event Action AfterUpdate;
        public static Action<string> LevelLoader;
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        // ---- host / test API ----

        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in sceneObjects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) { c.destroyed = true; }
            }
            sceneObjects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingLevel = null;
            frameCount = 0;
            time = 0;
            Input.Clear();
            Physics2D.Clear();
            Catalogue.ClearPrefabs();
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Reload();
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

            GameObject cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.localPosition = new Vector3(0f, 0f, -10f);
            cam.keepOnLoad = true;
            cam.AddComponent<Camera>().orthographicSize = 7.2f;

            if (OnReset != null) { OnReset(); }
        }

        public static void Step()
        {
            frameCount++;
            time = frameCount * (double)FrameTime;
            Input.BeginFrame();

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!Runs(mb)) { continue; }
                EnsureStarted(mb);
                if (Runs(mb)) { Call(mb, "FixedUpdate"); }
            }
            Physics2D.Simulate(FrameTime);
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!Runs(mb)) { continue; }
                EnsureStarted(mb);
                if (Runs(mb)) { Call(mb, "Update"); }
            }
            RunCoroutines();
            if (AfterUpdate != null)
            {
                try { AfterUpdate(); }
                catch (Exception e) { Debug.LogException(e); }
            }

            FlushDestroy();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject go in Roots)
                {
                    if (!go.keepOnLoad) { DestroyNow(go); }
                }
                sceneObjects.RemoveAll(IsDestroyed);
                if (LevelLoader != null) { LevelLoader(level); }
                else { LoadScene(level); }
            }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) { Step(); }
        }

        public static GameObject Spawn(string prefabName)
        {
            GameObject prefab = Resources.Load(prefabName, typeof(GameObject)) as GameObject;
            if (prefab == null) { throw new ArgumentException("Engine.Spawn: no prefab named '" + prefabName + "' in the catalogue"); }
            return Instantiate(prefab, true, prefab.objectName);
        }

        public static void LoadScene(string sceneName)
        {
            foreach (string root in Catalogue.SceneRoots(sceneName)) { Spawn(root); }
        }

        public static List<GameObject> Roots
        {
            get
            {
                List<GameObject> roots = new List<GameObject>();
                foreach (GameObject go in sceneObjects)
                {
                    if (!go.destroyed && go.transformValue.parentValue == null) { roots.Add(go); }
                }
                return roots;
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject root in Roots)
            {
                GameObject found = FindIn(root, name);
                if (found != null) { return found; }
            }
            return null;
        }

        static GameObject FindIn(GameObject go, string name)
        {
            if (!go.activeSelfValue) { return null; }
            if (go.objectName == name) { return go; }
            foreach (Transform t in go.transformValue.children)
            {
                GameObject found = FindIn(t.gameObjectValue, name);
                if (found != null) { return found; }
            }
            return null;
        }

        internal static void LoadLevel(string name) { pendingLevel = name; }

        // ---- frame helpers ----

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in sceneObjects)
            {
                if (go.destroyed) { continue; }
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour) { list.Add((MonoBehaviour)c); }
                }
            }
            return list;
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObjectValue.activeInHierarchy;
        }

        static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb.started) { return; }
            mb.started = true;
            Call(mb, "Start");
        }

        static bool IsDestroyed(GameObject go) { return go.destroyed; }

        // ---- messages ----

        static Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // the most derived method of that name (any access, base classes included) taking at most one parameter
        internal static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methodCache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                methodCache[type] = byName;
            }
            MethodInfo found;
            if (byName.TryGetValue(name, out found)) { return found; }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        if (found == null || m.GetParameters().Length == 0) { found = m; }
                    }
                }
            }
            byName[name] = found;
            return found;
        }

        internal static void Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) { Invoke(c, m, null); }
        }

        static void Invoke(Component c, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void SendMessage(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) { return; }
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) { continue; }
                MethodInfo m = FindMethod(c.GetType(), name);
                if (m == null) { continue; }
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    Invoke(c, m, null);
                    continue;
                }
                object arg = value;
                Type pt = ps[0].ParameterType;
                if (pt == typeof(GameObject) && arg is Component) { arg = ((Component)arg).gameObject; }
                if (arg != null && !pt.IsInstanceOfType(arg))
                {
                    Debug.LogError("SendMessage " + name + ": " + c.GetType().Name + " takes a " + pt.Name + ", not a " + arg.GetType().Name);
                    continue;
                }
                Invoke(c, m, new object[] { arg });
            }
            if (!received) { Debug.LogError("SendMessage " + name + " has no receiver! (" + go.objectName + ")"); }
        }

        internal static void SendCollisionMessage(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy) { return; }
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) { continue; }
                MethodInfo m = FindMethod(c.GetType(), name);
                if (m == null) { continue; }
                Invoke(c, m, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
        }

        // ---- activation ----

        // Awake (first time) and OnEnable for every component that has just become active in the hierarchy
        static void Activate(GameObject go)
        {
            if (go.isPrefab || go.destroyed || !go.activeInHierarchy) { return; }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || !go.activeInHierarchy) { continue; }
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
                if (mb.enabled && !mb.destroyed && go.activeInHierarchy) { Call(mb, "OnEnable"); }
            }
            foreach (Transform t in go.transformValue.children.ToArray()) { Activate(t.gameObjectValue); }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (go.isPrefab || go.destroyed) { return; }
            bool now = go.activeInHierarchy;
            if (!wasActive && now) { Activate(go); }
            // Going inactive here only stops the coroutines of owners that are now inactive. No
            // OnDisable is called, while Unity calls it on each enabled behaviour of a GameObject
            // that becomes inactive.
            if (wasActive && !now)
            {
                foreach (Coroutine c in coroutines)
                {
                    if (c.owner.destroyed || !c.owner.gameObjectValue.activeInHierarchy) { c.done = true; }
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool value)
        {
            GameObject go = mb.gameObjectValue;
            // Only turning a behaviour on has an effect here. Setting enabled to false calls no
            // OnDisable, unlike Unity.
            if (!value || go == null || go.isPrefab || !mb.awoken || !go.activeInHierarchy) { return; }
            Call(mb, "OnEnable");
        }

        internal static Component AddComponent(GameObject go, Type type, bool awake)
        {
            if (!typeof(Component).IsAssignableFrom(type)) { throw new ArgumentException("AddComponent: " + type.Name + " is not a Component"); }
            if (type == typeof(Transform)) { return go.transformValue; }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only m_Type0 of each attribute is read, while Unity's RequireComponent can name
                // up to three types and adds each one that is missing.
                Type req = rc.m_Type0;
                if (req != null && !req.IsAbstract && go.GetComponent(req) == null) { AddComponent(go, req, awake); }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectValue = go;
            go.components.Add(c);
            if (!go.isPrefab) { Physics2D.Register(c); }
            MonoBehaviour mb = c as MonoBehaviour;
            if (awake && mb != null && !go.isPrefab && go.activeInHierarchy)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.enabled && !mb.destroyed && go.activeInHierarchy) { Call(mb, "OnEnable"); }
            }
            return c;
        }

        // ---- destroy ----

        internal static void DestroyLater(Object obj)
        {
            if ((object)obj == null || obj.destroyed) { return; }
            GameObject go = obj is Component ? ((Component)obj).gameObjectValue : (GameObject)obj;
            if (go.isPrefab)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss (" + obj.name + ")");
                return;
            }
            if (!pendingDestroy.Contains(obj)) { pendingDestroy.Add(obj); }
        }

        static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) { DestroyNow(o); }
            }
            sceneObjects.RemoveAll(IsDestroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) { return; }
            if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'"); return; }
            Component comp = obj as Component;
            if (comp != null)
            {
                comp.gameObjectValue.components.Remove(comp);
                KillComponent(comp);
                return;
            }
            GameObject go = (GameObject)obj;
            Transform p = go.transformValue.parentValue;
            if (p != null) { p.children.Remove(go.transformValue); }
            go.transformValue.parentValue = null;
            KillTree(go);
        }

        static void KillTree(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components.ToArray()) { KillComponent(c); }
            foreach (Transform t in go.transformValue.children.ToArray()) { KillTree(t.gameObjectValue); }
        }

        static void KillComponent(Component c)
        {
            // Destroying only marks the component and stops its coroutines. No OnDisable or
            // OnDestroy is called, though Unity calls them on behaviours that were active.
            c.destroyed = true;
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)c) { co.done = true; }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (owner.destroyed || !owner.gameObjectValue.activeInHierarchy || owner.gameObjectValue.isPrefab)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)owner && c.routine == routine) { c.done = true; }
            }
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (c.done) { return; }
            if (!more)
            {
                c.done = true;
                return;
            }
            object y = c.routine.Current;
            c.yieldFrame = frameCount;
            c.resumeAt = 0;
            c.www = y as WWW;
            // Only WaitForSeconds and WWW delay a coroutine. Any other yielded value, a Coroutine
            // returned by StartCoroutine included, lets it resume in the next frame's
            // RunCoroutines, whereas Unity waits until a yielded nested coroutine has finished.
            if (y is WaitForSeconds) { c.resumeAt = time + ((WaitForSeconds)y).seconds - 1e-6; }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) { continue; }
                if (c.owner.destroyed || !c.owner.gameObjectValue.activeInHierarchy)
                {
                    c.done = true;
                    continue;
                }
                if (c.yieldFrame >= frameCount || time < c.resumeAt) { continue; }
                if (c.www != null && !c.www.isDone) { continue; }
                Advance(c);
            }
            coroutines.RemoveAll(IsDone);
        }

        static bool IsDone(Coroutine c) { return c.done; }

        // ---- Instantiate: deep copy with references into the copy remapped ----

        // the game instantiates only GameObjects
        internal static GameObject Instantiate(Object original, bool intoScene, string rootName)
        {
            if ((object)original == null || original.destroyed) { throw new ArgumentException("The Object you want to instantiate is null."); }
            GameObject src = (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject copy = CloneTree(src, null, intoScene, map, sources);
            copy.objectName = rootName != null ? rootName : (intoScene ? src.objectName + "(Clone)" : src.objectName);
            if (src.transformValue.parentValue != null)
            {
                copy.transformValue.localPosition = src.transformValue.position;
                copy.transformValue.localRotation = src.transformValue.rotation;
                copy.transformValue.localScale = src.transformValue.lossyScale;
            }
            foreach (Component s in sources) { CopyFields(s, (Component)map[s], map); }
            if (intoScene) { Activate(copy); }
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, bool intoScene, Dictionary<object, object> map, List<Component> sources)
        {
            GameObject go = new GameObject(src.objectName, !intoScene);
            go.layer = src.layer;
            go.tag = src.tag;
            go.activeSelfValue = src.activeSelfValue;
            Transform t = go.transformValue;
            t.localPosition = src.transformValue.localPosition;
            t.localRotation = src.transformValue.localRotation;
            t.localScale = src.transformValue.localScale;
            if (parent != null)
            {
                t.parentValue = parent;
                parent.children.Add(t);
            }
            map[src] = go;
            map[src.transformValue] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) { continue; }
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObjectValue = go;
                go.components.Add(n);
                if (intoScene) { Physics2D.Register(n); }
                map[c] = n;
                sources.Add(c);
            }
            foreach (Transform child in src.transformValue.children) { CloneTree(child.gameObjectValue, t, intoScene, map, sources); }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                object v;
                if (CopyValue(f.GetValue(src), f.FieldType, map, 0, out v)) { f.SetValue(dst, v); }
            }
        }

        static Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // Unity's serialized fields of a script; for the stand-ins' own types (this assembly) every field but [NonSerialized]
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list;
            if (fieldCache.TryGetValue(type, out list)) { return list; }
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) { continue; }
                    if (!stub && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) { continue; }
                    if (!IsSerializable(f.FieldType, 0)) { continue; }
                    list.Add(f);
                }
            }
            fieldCache[type] = list;
            return list;
        }

        internal static bool IsSerializable(Type t, int depth)
        {
            if (depth > 1) { return false; }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) { return true; }
            if (t.IsArray) { return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), depth + 1); }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { return IsSerializable(t.GetGenericArguments()[0], depth + 1); }
            // Any non-generic struct counts as serializable here, while Unity needs [Serializable]
            // on a custom struct.
            if (t.IsValueType) { return !t.IsGenericType; }
            return IsCustomSerializable(t);
        }

        static bool IsCustomSerializable(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.Assembly != typeof(object).Assembly
                && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool CopyValue(object v, Type t, Dictionary<object, object> map, int depth, out object result)
        {
            result = v;
            // A null stays null in the copy, also for an array, a List or a [Serializable] class.
            // Unity's inline serialization instead turns such a null field into an empty
            // collection or a new instance.
            if (v == null || t.IsValueType || t == typeof(string)) { return true; }
            if (v is Object)
            {
                object mapped;
                if (map.TryGetValue(v, out mapped)) { result = mapped; }
                return true;
            }
            if (t.IsArray)
            {
                Array a = (Array)v;
                Type et = t.GetElementType();
                Array na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    CopyValue(a.GetValue(i), et, map, depth, out e);
                    na.SetValue(e, i);
                }
                result = na;
                return true;
            }
            if (v is IList && t.IsGenericType)
            {
                IList l = (IList)v;
                IList nl = (IList)Activator.CreateInstance(t);
                Type et = t.GetGenericArguments()[0];
                foreach (object o in l)
                {
                    object e;
                    CopyValue(o, et, map, depth, out e);
                    nl.Add(e);
                }
                result = nl;
                return true;
            }
            if (depth >= 7 || !IsCustomSerializable(v.GetType())) { return false; }
            object n = Activator.CreateInstance(v.GetType(), true);
            foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) { continue; }
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) { continue; }
                if (!IsSerializable(f.FieldType, 0)) { continue; }
                object fv;
                if (CopyValue(f.GetValue(v), f.FieldType, map, depth + 1, out fv)) { f.SetValue(n, fv); }
            }
            result = n;
            return true;
        }
    }
}
