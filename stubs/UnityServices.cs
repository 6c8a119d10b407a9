// Stand-in for UnityEngine (Unity 4.6) services: Time, Input, Screen, Camera, Application, Debug, PlayerPrefs, Resources,
// AudioSource, ParticleSystem, Renderer/TrailRenderer/Material, WWW and WWWForm.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
        public static float time { get { return (float)Engine.time; } }
        public static float realtimeSinceStartup { get { return (float)Engine.time; } }
        public static int frameCount { get { return Engine.frameCount; } }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> pendingDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> pendingUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> frameDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> frameUp = new HashSet<KeyCode>();
        static List<Touch> fingers = new List<Touch>();

        // host/tests: press or release a key; GetKeyDown/GetKeyUp report it during the next frame
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key)) { pendingDown.Add(key); }
            if (!down && held.Remove(key)) { pendingUp.Add(key); }
        }

        // host/tests: one finger down at that screen point
        public static void SetTouch(Vector2 screenPos)
        {
            Touch t = new Touch();
            t.position = screenPos;
            t.tapCount = 1;
            t.phase = TouchPhase.Began;
            if (fingers.Count > 0)
            {
                t.deltaPosition = screenPos - fingers[0].position;
                t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
            }
            fingers.Clear();
            fingers.Add(t);
        }

        public static void ClearTouches() { fingers.Clear(); }

        internal static void Clear()
        {
            held.Clear(); pendingDown.Clear(); pendingUp.Clear(); frameDown.Clear(); frameUp.Clear(); fingers.Clear();
        }

        internal static void BeginFrame()
        {
            frameDown = pendingDown;
            frameUp = pendingUp;
            pendingDown = new HashSet<KeyCode>();
            pendingUp = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            frameDown.Clear();
            frameUp.Clear();
            for (int i = 0; i < fingers.Count; i++)
            {
                Touch t = fingers[i];
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                fingers[i] = t;
            }
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return frameDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return frameUp.Contains(key); }
        public static int touchCount { get { return fingers.Count; } }
        public static Touch GetTouch(int index) { return fingers[index]; }
        public static Touch[] touches { get { return fingers.ToArray(); } }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public sealed class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.sceneObjects)
                {
                    if (go.destroyed || go.tag != "MainCamera") { continue; }
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.activeInHierarchy) { return c; }
                }
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            Vector3 s = transform.lossyScale;
            p = Vector3.Scale(p, s);
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            return new Vector3((p.x / halfW + 1f) * Screen.width / 2f, (p.y / halfH + 1f) * Screen.height / 2f, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            Vector3 p = new Vector3((position.x * 2f / Screen.width - 1f) * halfW, (position.y * 2f / Screen.height - 1f) * halfH, position.z);
            return transform.position + transform.rotation * p;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, Android = 11, IPhonePlayer = 8, LinuxPlayer = 13 }

    public static class Application
    {
        static string dataPath = "";

        public static string persistentDataPath { get { return dataPath; } internal set { dataPath = value; } }
        public static NetworkReachability internetReachability { get { return Engine.Reachability; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Engine.LoadLevel(name);
        }

        public static void Quit() { Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    // kept in <persistentDataPath>/PlayerPrefs.txt, written on every change and on Save
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) { return values; }
                values = new Dictionary<string, object>();
                loadedFrom = FilePath;
                if (Application.persistentDataPath.Length > 0 && File.Exists(loadedFrom))
                {
                    foreach (string line in File.ReadAllLines(loadedFrom))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) { continue; }
                        string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        if (p[0] == "i") { values[key] = int.Parse(v, CultureInfo.InvariantCulture); }
                        else if (p[0] == "f") { values[key] = float.Parse(v, CultureInfo.InvariantCulture); }
                        else { values[key] = v; }
                    }
                }
                return values;
            }
        }

        public static void Save()
        {
            if (Application.persistentDataPath.Length == 0) { return; }
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string kind = kv.Value is int ? "i" : (kv.Value is float ? "f" : "s");
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(v)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) { Save(); }
        }
        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject prefab = Catalogue.Prefab(path);
            if (prefab == null) { return null; }
            if (systemTypeInstance == null || systemTypeInstance.IsAssignableFrom(typeof(GameObject))) { return prefab; }
            if (typeof(Component).IsAssignableFrom(systemTypeInstance)) { return prefab.GetComponent(systemTypeInstance); }
            return null;
        }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }

    // an audio source plays a silent clip of clipLength seconds (nothing is heard)
    public sealed class AudioSource : Behaviour
    {
        public bool loop;
        public float volume = 1f;
        public bool mute;
        public float clipLength = 1f;
        [NonSerialized] bool playing;
        [NonSerialized] double startedAt;

        public bool isPlaying { get { return playing && (loop || Engine.time - startedAt < clipLength); } }
        public float time
        {
            get
            {
                if (!playing) { return 0f; }
                double t = Engine.time - startedAt;
                return (float)(loop ? t % clipLength : Math.Min(t, clipLength));
            }
            set { startedAt = Engine.time - value; }
        }

        public void Play()
        {
            playing = true;
            startedAt = Engine.time;
        }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        [NonSerialized] bool playing;
        [NonSerialized] bool paused;
        [NonSerialized] bool awakeDone;

        public bool isPlaying { get { Wake(); return playing; } }
        public bool isPaused { get { Wake(); return paused; } }
        public bool isStopped { get { Wake(); return !playing && !paused; } }

        void Wake()
        {
            if (awakeDone) { return; }
            awakeDone = true;
            playing = playOnAwake;
        }

        public void Play() { awakeDone = true; playing = true; paused = false; }
        public void Pause()
        {
            Wake();
            if (playing) { playing = false; paused = true; }
        }
        public void Stop() { awakeDone = true; playing = false; paused = false; }
        public void Clear() { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] Material instance;
        public Material material
        {
            get
            {
                if (instance == null) { instance = new Material(); }
                return instance;
            }
            set { instance = value; }
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time = 5f;
        public float startWidth = 1f;
        public float endWidth;
    }

    public sealed class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }
        public byte[] data { get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; } }
    }

    // real HTTP: GET, or POST when a form is given; isDone becomes true when the answer or an error arrives
    public sealed class WWW : IDisposable
    {
        static HttpClient client = new HttpClient();

        readonly object gate = new object();
        string urlValue;
        bool done;
        string textValue = "";
        string errorValue;
        byte[] bytesValue = new byte[0];

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            urlValue = url;
            HttpContent content = form == null ? null : new FormUrlEncodedContent(form.fields);
            Fetch(url, content);
        }

        async void Fetch(string url, HttpContent content)
        {
            string text = "", error = null;
            byte[] bytes = new byte[0];
            try
            {
                HttpResponseMessage r = content == null ? await client.GetAsync(url) : await client.PostAsync(url, content);
                bytes = await r.Content.ReadAsByteArrayAsync();
                text = Encoding.UTF8.GetString(bytes);
                if (!r.IsSuccessStatusCode) { error = (int)r.StatusCode + " " + r.ReasonPhrase; }
            }
            catch (Exception e)
            {
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            lock (gate)
            {
                textValue = text;
                errorValue = error;
                bytesValue = bytes;
                done = true;
            }
        }

        public string url { get { return urlValue; } }
        public bool isDone { get { lock (gate) { return done; } } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string text { get { lock (gate) { return done ? textValue : ""; } } }
        public string error { get { lock (gate) { return errorValue; } } }
        public byte[] bytes { get { lock (gate) { return bytesValue; } } }

        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }

        public void Dispose() { }
    }
}
