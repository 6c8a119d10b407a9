// Stand-in for UnityEngine (Unity 4.6) services: Time, Input, Screen, Camera, Application, Debug, PlayerPrefs, Resources,
// AudioSource, ParticleSystem, Renderer/TrailRenderer/Material and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
        /// <summary>
        /// Both return the same frame time, whereas in Unity fixedDeltaTime is its own setting,
        /// 0.02 seconds by default.
        /// </summary>
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
    }

    public enum KeyCode { RightArrow = 275, LeftArrow = 276 }

    public struct Touch
    {
        public Vector2 position;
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
        }

        public static bool GetKeyDown(KeyCode key) { return frameDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return frameUp.Contains(key); }
        public static int touchCount { get { return fingers.Count; } }
        public static Touch GetTouch(int index) { return fingers[index]; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 here, whatever the window, while Unity reports
        /// the real size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public sealed class Camera : Behaviour
    {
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

        /// <summary>
        /// Projection is always orthographic, with z as the scaled local depth. Unity also handles
        /// perspective cameras and gives z as the world distance from the camera.
        /// </summary>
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

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataPath = "";

        public static string persistentDataPath { get { return dataPath; } internal set { dataPath = value; } }
        public static NetworkReachability internetReachability { get { return Engine.Reachability; } }

        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
    }

    public static class Debug
    {
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    // kept in <persistentDataPath>/PlayerPrefs.txt (lines "i<TAB>key<TAB>value"), written on every change and on Save;
    // the game keeps only ints there
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) { return values; }
                values = new Dictionary<string, int>();
                loadedFrom = FilePath;
                if (Application.persistentDataPath.Length > 0 && File.Exists(loadedFrom))
                {
                    foreach (string line in File.ReadAllLines(loadedFrom))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3 || p[0] != "i") { continue; }
                        values[Uri.UnescapeDataString(p[1])] = int.Parse(Uri.UnescapeDataString(p[2]), CultureInfo.InvariantCulture);
                    }
                }
                return values;
            }
        }

        public static void Save()
        {
            if (Application.persistentDataPath.Length == 0) { return; }
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, int> kv in Values)
            {
                string v = kv.Value.ToString(CultureInfo.InvariantCulture);
                sb.Append("i\t").Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(v)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }
        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static int GetInt(string key) { return GetInt(key, 0); }
    }

    public static class Resources
    {
        // the game loads only prefabs, as typeof(GameObject)
        public static Object Load(string path, Type systemTypeInstance) { return Catalogue.Prefab(path); }
    }

    // an audio source plays a silent clip of clipLength seconds (nothing is heard)
    public sealed class AudioSource : Behaviour
    {
        public float clipLength = 1f;
        [NonSerialized] bool playing;
        [NonSerialized] double startedAt;

        public bool isPlaying { get { return playing && Engine.time - startedAt < clipLength; } }
        // the game only sets the play position
        public float time { set { startedAt = Engine.time - value; } }

        public void Play()
        {
            playing = true;
            startedAt = Engine.time;
        }
        public void Stop() { playing = false; }
    }

    // plays from the start (play on awake); the game only pauses and resumes it
    public sealed class ParticleSystem : Component
    {
        [NonSerialized] bool paused;

        public bool isPaused { get { return paused; } }

        public void Play() { paused = false; }
        public void Pause() { paused = true; }
        /// <summary>
        /// Clear does nothing here, while Unity removes all live particles.
        /// </summary>
        public void Clear() { }
    }

    // the game only sets its color
    public class Material : Object
    {
        public Color color;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material instance;
        public Material material
        {
            get
            {
                // This gives a fresh empty Material, where Unity gives a copy of the shared
                // material with its settings.
                if (instance == null) { instance = new Material(); }
                return instance;
            }
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    // real HTTP (GET); isDone becomes true when the answer or an error arrives
    public sealed class WWW
    {
        static HttpClient client = new HttpClient();

        readonly object gate = new object();
        bool done;
        string textValue = "";
        string errorValue;

        public WWW(string url) { Fetch(url); }

        async void Fetch(string url)
        {
            string text = "", error = null;
            try
            {
                HttpResponseMessage r = await client.GetAsync(url);
                text = Encoding.UTF8.GetString(await r.Content.ReadAsByteArrayAsync());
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
                done = true;
            }
        }

        public bool isDone { get { lock (gate) { return done; } } }
        public string text { get { lock (gate) { return textValue; } } }
        public string error { get { lock (gate) { return errorValue; } } }
    }
}
