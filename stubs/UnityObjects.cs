// Stand-in for UnityEngine (Unity 4.6) objects: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// coroutine yields and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal string objectName = "";

        public string name
        {
            get { return this is Component ? ((Component)this).gameObject.objectName : objectName; }
            set
            {
                if (this is Component) { ((Component)this).gameObject.objectName = value; }
                else { objectName = value; }
            }
        }

        // Unity's == : a destroyed object equals null
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.destroyed;
            bool yNull = (object)y == null || y.destroyed;
            if (xNull || yNull) { return xNull && yNull; }
            return (object)x == (object)y;
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object o)
        {
            if (o != null && !(o is Object)) { return false; }
            return this == (Object)o;
        }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives e.g. "Cube (GameObject)" with the short type name, whereas Unity prints the full
        /// type name, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original, true, null); }
        public static void Destroy(Object obj) { Engine.DestroyLater(obj); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.sceneObjects)
            {
                if (!go.activeInHierarchy) { continue; }
                Component c = go.GetComponent(type);
                if (c != null) { return c; }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfValue = true;
        [NonSerialized] internal bool isPrefab;
        [NonSerialized] internal bool keepOnLoad;
        [NonSerialized] internal Transform transformValue;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool prefab)
        {
            objectName = name;
            isPrefab = prefab;
            transformValue = new Transform();
            transformValue.gameObjectValue = this;
            components.Add(transformValue);
            if (!prefab) { Engine.sceneObjects.Add(this); }
        }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transformValue; (object)t != null; t = t.parentValue)
                {
                    if (!t.gameObjectValue.activeSelfValue) { return false; }
                }
                return true;
            }
        }
        public void SetActive(bool value)
        {
            if (activeSelfValue == value) { return; }
            bool was = activeInHierarchy;
            activeSelfValue = value;
            Engine.ActiveChanged(this, was);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsAssignableFrom(c.GetType())) { return c; }
            }
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsAssignableFrom(c.GetType())) { list.Add(c); }
            }
            return list.ToArray();
        }
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) { return null; }
            Component c = GetComponent(type);
            if (c != null) { return c; }
            foreach (Transform t in transformValue.children)
            {
                c = t.gameObjectValue.GetComponentInChildren(type);
                if (c != null) { return c; }
            }
            return null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            CollectInChildren(typeof(T), delegate (Component c) { list.Add((T)(object)c); });
            return list.ToArray();
        }
        void CollectInChildren(Type type, Action<Component> add)
        {
            if (!activeInHierarchy) { return; }
            foreach (Component c in GetComponents(type)) { add(c); }
            foreach (Transform t in transformValue.children.ToArray()) { t.gameObjectValue.CollectInChildren(type, add); }
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transformValue; t != null; t = t.parentValue)
            {
                Component c = t.gameObjectValue.GetComponent(typeof(T));
                if (c != null) { return (T)(object)c; }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T), true); }

        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value); }

        // Unity 4 shortcut
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectValue;

        public GameObject gameObject { get { return gameObjectValue; } }
        public Transform transform { get { return gameObjectValue.transformValue; } }
        public string tag { get { return gameObjectValue.tag; } }

        public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
        public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
        public Component[] GetComponents(Type type) { return gameObjectValue.GetComponents(type); }
        public T GetComponentInChildren<T>() { return gameObjectValue.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(); }

        // Unity 4 shortcuts
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) { return; }
                m_Enabled = value;
                if (this is MonoBehaviour) { Engine.EnabledChanged((MonoBehaviour)this, value); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(this, routine); }
        // Unity stops only coroutines started by name; none are started that way here.
        public void StopCoroutine(string methodName) { }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentValue;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value); }
        }

        // Unity keeps the world position, rotation and scale
        public void SetParent(Transform p)
        {
            if (p == parentValue) { return; }
            for (Transform t = p; t != null; t = t.parentValue)
            {
                if (t == this) { Debug.LogError("Transform.SetParent: a transform cannot be its own ancestor"); return; }
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            if (parentValue != null) { parentValue.children.Remove(this); }
            parentValue = p;
            if (p != null) { p.children.Add(this); }
            position = pos;
            rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            Engine.ActiveChanged(gameObject, was);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                {
                    if (c.gameObject.objectName == part) { found = c; break; }
                }
                if (found == null) { return null; }
                t = found;
            }
            return t;
        }
        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentValue)
            {
                if (t == p) { return true; }
            }
            return false;
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }
        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentValue == null ? q : parentValue.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentValue == null ? p : parentValue.InverseTransformPoint(p);
            q = Quaternion.Inverse(localRotation) * (q - localPosition);
            return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
        }

        /// <summary>
        /// The step is added in the parent's local units, so under a parent scaled by 2 the object
        /// moves twice as far in the world. Unity's Translate in Space.Self moves by the rotated
        /// vector in world units, whatever the parent's scale.
        /// </summary>
        public void Translate(float x, float y, float z) { localPosition += localRotation * new Vector3(x, y, z); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d == Vector3.zero) { return; }
            rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal double resumeAt;
        internal int yieldFrame;
        internal WWW www;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Only the one-type constructor exists here. Unity's RequireComponent also takes two or
        /// three types, kept in m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
