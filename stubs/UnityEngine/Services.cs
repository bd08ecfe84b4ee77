// Part of the stand-in for the Unity engine: Input, PlayerPrefs, Resources, Application, Debug, Screen, SystemInfo, device classes, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only a few key codes are defined here, with the same numbers Unity gives them; Unity's enum
    /// has many more.
    /// </summary>
    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Z = 122, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Mouse0 = 323 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new(), prev = new(), down = new(), up = new();
        static readonly bool[] mouse = new bool[3], mousePrev = new bool[3], mouseNow = new bool[3];
        static Touch[] touchList = new Touch[0];
        static Vector3 mousePos;

        public static void SetKey(KeyCode key, bool pressed) { if (pressed) held.Add(key); else held.Remove(key); }
        public static void SetMouseButton(int button, bool pressed) => mouse[button] = pressed;
        public static void SetMousePosition(Vector3 position) => mousePos = position;
        public static void SetTouches(params Touch[] touches) => touchList = touches.ToArray();

        internal static void Reset() { held.Clear(); prev.Clear(); down.Clear(); up.Clear(); Array.Clear(mouse); Array.Clear(mousePrev); Array.Clear(mouseNow); touchList = new Touch[0]; mousePos = Vector3.zero; }
        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            down.UnionWith(held.Except(prev)); up.UnionWith(prev.Except(held));
            prev.Clear(); prev.UnionWith(held);
            for (int i = 0; i < 3; i++) { mousePrev[i] = mouseNow[i]; mouseNow[i] = mouse[i] || i == 0 && touchList.Length > 0; }
        }
        internal static void EndFrame() =>
            touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; return t; }).ToArray();

        public static bool GetKey(KeyCode key) => prev.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => mouseNow[button];
        public static bool GetMouseButtonDown(int button) => mouseNow[button] && !mousePrev[button];
        public static bool GetMouseButtonUp(int button) => !mouseNow[button] && mousePrev[button];
        public static bool anyKey => prev.Count > 0 || mouseNow.Any(b => b);
        public static bool anyKeyDown => down.Count > 0 || Enumerable.Range(0, 3).Any(GetMouseButtonDown);
        public static Vector3 mousePosition => touchList.Length > 0 ? touchList[0].position : mousePos;
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        public static Touch[] touches => touchList.ToArray();
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new();
        static PlayerPrefs() => Load();
        static string FilePath => Path.Combine(Environment.GetEnvironmentVariable("GTB_PREFS_DIR") is { Length: > 0 } d ? d : Path.Combine(Path.GetTempPath(), "gtb-prefs"), "playerprefs.txt");

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                var v = Uri.UnescapeDataString(p[2]);
                values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
            }
        }
        /// <summary>
        /// Values reach the file only when Save is called here; Unity also writes them on its own
        /// when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t"
                + Uri.EscapeDataString(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())));
        }
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value ?? "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new();
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject g) g.asset = true;
            assets[path] = asset;
        }
        internal static void Reset() => assets.Clear();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, path.Contains("font", StringComparison.OrdinalIgnoreCase) ? typeof(Font) : path.StartsWith("Materials/") ? typeof(Material) : typeof(GameObject));
        public static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path, out var a) && type.IsInstanceOfType(a)) return a;
            var key = type.Name + ":" + path;
            if (assets.TryGetValue(key, out a)) return a;
            string name = path[(path.LastIndexOf('/') + 1)..];
            // A path with no registered asset yields a new object made on the spot and cached
            // under its type name, where Unity's Resources.Load returns null.
            a = type == typeof(GameObject) ? Host.NewPrefab(name)
                : type == typeof(Sprite) ? Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f))
                : (Object)Activator.CreateInstance(type, true);
            a.name = name;
            return assets[key] = a;
        }
        /// <summary>
        /// Nothing is unloaded here, unlike Unity, which frees assets no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public static class Application
    {
        public static bool QuitCalled;
        public static readonly List<string> OpenedURLs = new();
        internal static void Reset() { QuitCalled = false; OpenedURLs.Clear(); targetFrameRate = -1; }
        /// <summary>
        /// Quit and OpenURL only record the call here; Unity closes the player or opens the link.
        /// </summary>
        public static void Quit() => QuitCalled = true;
        public static void OpenURL(string url) => OpenedURLs.Add(url);
        /// <summary>
        /// The platform is always Android here, whatever machine runs the code.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Host.Write("[Warning] " + message);
        public static void LogError(object message) => Host.Write("[Error] " + message);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        /// <summary>
        /// Only the stored size changes and fullscreen is ignored; Unity changes the actual display
        /// mode.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                var seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                var h = System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(seed));
                return "1" + (BitConverter.ToUInt64(h, 0) % 1_000_000_000_000_000UL).ToString("D15");
            }
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// No call here reaches Java code: methods do nothing, and a result is the type's default
        /// or a fresh AndroidJavaObject, where Unity calls through JNI.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { }
        public T Get<T>(string field) => Make<T>();
        public T GetStatic<T>(string field) => Make<T>();
        public void Call(string method, params object[] args) { }
        public T Call<T>(string method, params object[] args) => Make<T>();
        public void CallStatic(string method, params object[] args) { }
        public T CallStatic<T>(string method, params object[] args) => Make<T>();
        public IntPtr GetRawObject() => IntPtr.Zero;
        public void Dispose() { }
        static T Make<T>() => typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default;
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent; }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class GUIStyleState { public Color textColor; }
    public class GUIStyle { public TextAnchor alignment; public int fontSize; public GUIStyleState normal = new(); }
    public static class GUI
    {
        /// <summary>Host: the label texts drawn in the latest frame's OnGUI.</summary>
        public static readonly List<string> Labels = new();
        static int frame = -1;
        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (frame != Time.frameCount) { Labels.Clear(); frame = Time.frameCount; }
            Labels.Add(text);
        }
    }
}
