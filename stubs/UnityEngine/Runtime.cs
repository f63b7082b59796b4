// Stand-in for Unity 3's Time, Input, Screen, Application, PlayerPrefs and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return time; } }
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }
        internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum KeyCode { None, Space = 32, Escape = 27, Return = 13 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly bool[] held = new bool[3], wasHeld = new bool[3];
        internal static readonly bool[] next = new bool[3];
        internal static Vector3 mouse, accel;
        internal static DeviceOrientation orientation = DeviceOrientation.LandscapeLeft;

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++) { wasHeld[i] = held[i]; held[i] = next[i]; }
        }
        internal static void Reset()
        {
            touches.Clear(); axes.Clear();
            for (int i = 0; i < 3; i++) held[i] = wasHeld[i] = next[i] = false;
            mouse = accel = Vector3.zero;
        }

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int i) { return touches[i]; }
        public static Touch[] GetTouches() { return touches.ToArray(); }
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int b) { return held[b]; }
        public static bool GetMouseButtonDown(int b) { return held[b] && !wasHeld[b]; }
        public static bool GetMouseButtonUp(int b) { return !held[b] && wasHeld[b]; }
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
        public static float GetAxisRaw(string name) { return GetAxis(name); }
        public static bool GetButton(string name) { return GetAxis(name) != 0f; }
        public static bool GetButtonDown(string name) { return false; }
        public static bool GetKey(KeyCode k) { return false; }
        public static bool GetKeyDown(KeyCode k) { return false; }
        public static bool anyKeyDown { get { return touches.Any(t => t.phase == TouchPhase.Began) || GetMouseButtonDown(0); } }
        public static Vector3 acceleration { get { return accel; } }
        public static DeviceOrientation deviceOrientation { get { return orientation; } }
    }

    public static class Screen
    {
        public static int width = 480;
        public static int height = 320;
        public static bool sleepTimeout;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static bool runInBackground;
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool isEditor { get { return false; } }
        public static bool isLoadingLevel { get { return false; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string persistentDataPath { get { return AppContext.BaseDirectory; } }
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quit { get; internal set; }

        public static void LoadLevel(int index) { Scene.RequestLoad(index); }
        public static void LoadLevel(string name) { Scene.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return Async(index); }
        public static AsyncOperation LoadLevelAsync(string name) { return Async(name); }
        static AsyncOperation Async(object level)
        {
            var op = new AsyncOperation { doneFrame = Time.frameCount + 1 };
            Scene.RequestLoad(level);
            return op;
        }
        // Kept, not opened.
        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
        public static void Quit() { quit = true; }
    }

    // The game's save: a real store of int, float and string keys. Save writes it to the file that
    // StandIn.Host.PrefsFile names, if any; that file is read back when the store is first used.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> store;
        static Dictionary<string, object> Store
        {
            get
            {
                if (store != null) return store;
                store = new Dictionary<string, object>();
                var f = StandIn.Host.PrefsFile;
                if (f != null && File.Exists(f))
                    foreach (var line in File.ReadAllLines(f))
                    {
                        var p = line.Split(new[] { '\t' }, 3);
                        if (p.Length < 3) continue;
                        var v = Uri.UnescapeDataString(p[2]);
                        store[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                            : p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
                    }
                return store;
            }
        }
        internal static void Reset() { store = null; }

        public static void SetInt(string key, int v) { Store[key] = v; }
        public static void SetFloat(string key, float v) { Store[key] = v; }
        public static void SetString(string key, string v) { Store[key] = v; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int def) { object v; return Store.TryGetValue(key, out v) && v is int i ? i : def; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float def) { object v; return Store.TryGetValue(key, out v) && v is float f ? f : def; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string def) { object v; return Store.TryGetValue(key, out v) && v is string s ? s : def; }
        public static bool HasKey(string key) { return Store.ContainsKey(key); }
        public static void DeleteKey(string key) { Store.Remove(key); }
        public static void DeleteAll() { Store.Clear(); }
        public static void Save()
        {
            var f = StandIn.Host.PrefsFile;
            if (f == null) return;
            File.WriteAllLines(f, Store.Select(k => (k.Value is int ? "i" : k.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(k.Key) + "\t"
                + Uri.EscapeDataString(Convert.ToString(k.Value, CultureInfo.InvariantCulture))));
        }
    }

    public static class Debug
    {
        public static void Log(object m) { StandIn.Host.Write("Log", m); }
        public static void Log(object m, Object context) { Log(m); }
        public static void LogWarning(object m) { StandIn.Host.Write("Warning", m); }
        public static void LogWarning(object m, Object context) { LogWarning(m); }
        public static void LogError(object m) { StandIn.Host.Write("Error", m); }
        public static void LogError(object m, Object context) { LogError(m); }
        public static void LogException(Exception e) { StandIn.Host.Write("Exception", e); }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
        public static void Break() { }
        public static bool isDebugBuild { get { return true; } }
    }
}

namespace StandIn
{
    using UnityEngine;

    // The host's side of the engine: what a player (or a test) does that the engine would otherwise
    // do itself. Runs frames, registers what each scene builds, sets Input and the screen size.
    public static class Host
    {
        // Errors and exceptions that the scripts logged since the last Reset.
        public static readonly List<string> Errors = new List<string>();
        // Every line the scripts logged since the last Reset.
        public static readonly List<string> Log = new List<string>();
        public static bool Quiet = true;
        public static string PrefsFile;
        public static event Action<int, string> LevelLoaded;

        // Forgets every object, the save, the time, input and the registered scenes.
        public static void Reset()
        {
            UnityEngine.Scene.Reset(); Time.Reset(); Input.Reset(); PlayerPrefs.Reset();
            UnityEngine.Scene.levelNames.Clear(); UnityEngine.Scene.builders.Clear();
            Errors.Clear(); Log.Clear(); LevelLoaded = null;
            Application.loadedLevel = 0; Application.loadedLevelName = "";
            Application.openedURLs.Clear();
            Network.Reset();
        }

        internal static void Write(string kind, object m)
        {
            var s = kind + ": " + (m == null ? "Null" : m.ToString());
            Log.Add(s);
            if (kind == "Error" || kind == "Exception") Errors.Add(s);
            if (!Quiet || kind == "Exception") Console.WriteLine(s);
        }
        internal static void OnLevelLoaded(int index, string name) { LevelLoaded?.Invoke(index, name); }

        // What scene `index`, named `name`, builds when it loads (name may be null).
        public static void Scene(int index, string name, Action build)
        {
            if (name != null) UnityEngine.Scene.levelNames[index] = name;
            UnityEngine.Scene.builders["#" + index] = build;
        }
        public static void Scene(string name, Action build) { UnityEngine.Scene.builders[name] = build; }
        // Makes go a prefab, an asset as the editor keeps it: out of the scene (never found, never
        // run) yet active, so that Instantiate makes live, active copies that wake. Build go
        // inactive, so that its own scripts never wake.
        public static GameObject Prefab(GameObject go)
        {
            foreach (var g in go.Tree(true).ToList()) UnityEngine.Scene.objects.Remove(g);
            go.isActive = true;
            return go;
        }
        public static void LoadLevel(int index) { UnityEngine.Scene.Load(index); }
        public static void LoadLevel(string name) { UnityEngine.Scene.Load(name); }

        public static void Frame(float dt = 1f / 30f) { UnityEngine.Scene.Frame(dt); }
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += dt) Frame(dt);
        }
        public static void RunUntil(Func<bool> done, float maxSeconds, float dt = 1f / 30f)
        {
            for (float t = 0; t < maxSeconds && !done(); t += dt) Frame(dt);
        }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetTouches(params Touch[] touches) { Input.touches.Clear(); Input.touches.AddRange(touches); }
        public static Touch Touch(Vector2 position, TouchPhase phase, int finger = 0)
        {
            return new Touch { fingerId = finger, position = position, phase = phase, deltaTime = Time.deltaTime, tapCount = 1 };
        }
        public static void SetMouse(Vector2 position) { Input.mouse = position; }
        // From the next frame on, mouse button b is held (or not).
        public static void SetMouseButton(int b, bool down) { Input.next[b] = down; }
        public static void SetAxis(string name, float v) { Input.axes[name] = v; }
        public static void SetAcceleration(Vector3 a) { Input.accel = a; }
        public static void SetOrientation(DeviceOrientation o) { Input.orientation = o; }

        // The engine's physics callbacks: what the host sends when colliders touch.
        public static void TriggerEnter(GameObject target, Collider other) { target.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver); }
        public static void TriggerStay(GameObject target, Collider other) { target.SendMessage("OnTriggerStay", other, SendMessageOptions.DontRequireReceiver); }
        public static void TriggerExit(GameObject target, Collider other) { target.SendMessage("OnTriggerExit", other, SendMessageOptions.DontRequireReceiver); }
        public static void CollisionEnter(GameObject target, Collision c) { target.SendMessage("OnCollisionEnter", c, SendMessageOptions.DontRequireReceiver); }
    }
}
