// Part of the stand-in for the Unity engine: the host side (frame loop, lifecycle, coroutines, scenes) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static string[] BuildScenes = new string[0];
        /// <summary>
        /// Every frame advances the clocks by this fixed step, unlike Unity, where a frame's length
        /// follows real time.
        /// </summary>
        public const float FrameTime = 1f / 60;
        public static bool Echo;
        public static readonly List<string> Log = new();
        public static readonly List<Exception> Exceptions = new();

        internal static int quiet, frameCount;
        internal static float time, unscaledTime, timeScale = 1, fixedDeltaTime = 0.02f;
        internal static bool inFixed, inEndOfFrame;
        internal static readonly List<(Object obj, float due)> destroyQueue = new();
        internal static readonly List<MonoBehaviour> behaviours = new();
        internal static readonly List<Coroutine> coroutines = new();
        static readonly Dictionary<(Type, string), List<MethodInfo>> methods = new();
        static int pendingScene = -1;
        internal static Scene active = new Scene { name = "", buildIndex = -1 };

        public static void Reset()
        {
            foreach (var g in GameObject.all) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            GameObject.all.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); Log.Clear(); Exceptions.Clear();
            SceneManager.sceneLoaded = null;
            frameCount = 0; time = unscaledTime = 0; timeScale = 1; fixedDeltaTime = 0.02f; pendingScene = -1;
            active = new Scene { name = "", buildIndex = -1 };
            Input.Reset(); Resources.Reset(); Application.Reset(); PlayerPrefs.Load(); Random.InitState(1); Screen.SetResolution(1920, 1080, true);
        }

        /// <summary>A prefab: a GameObject outside the scene (no messages, not found by Find) for Resources.Register or prefab fields.</summary>
        public static GameObject NewPrefab(string name) => new GameObject(name) { asset = true };

        public static void StartScene(string name) => LoadScene(Array.IndexOf(BuildScenes, name), name);
        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
        public static void RunFor(float seconds) => Step((int)Math.Ceiling(seconds / FrameTime - 1e-3));
        public static bool RunUntil(Func<bool> cond, int maxFrames = 20000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (cond()) return true;
                Frame();
            }
            return cond();
        }
        /// <summary>Sends OnApplicationPause(paused) to every running script.</summary>
        public static void Pause(bool paused) { foreach (var mb in Running()) CallMessage(mb, "OnApplicationPause", paused, true); }
        /// <summary>Sends OnApplicationQuit and saves PlayerPrefs, as Unity does when the app closes.</summary>
        public static void Quit() { foreach (var mb in Running()) CallMessage(mb, "OnApplicationQuit", null, false); PlayerPrefs.Save(); }

        static List<MonoBehaviour> Running() => behaviours.Where(b => !b.destroyed && b.go.Running).ToList();
        static void Each(string message, Func<MonoBehaviour, bool> only = null) { foreach (var mb in Running()) if ((only is null || only(mb)) && mb.enabledValue && mb.started && !mb.destroyed && mb.go.Running) CallMessage(mb, message, null, false); }

        static void Frame()
        {
            WWW.WaitPending();
            frameCount++;
            unscaledTime += FrameTime;
            time += FrameTime * timeScale;
            Input.BeginFrame();
            RunStarts();
            if (timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame while timeScale is above zero, whatever
                // fixedDeltaTime is, unlike Unity, which runs it as many times as the fixed step
                // fits into the elapsed time, possibly none.
                inFixed = true; Each("FixedUpdate");
                Resume(c => c.wait is WaitForFixedUpdate && c.frame < frameCount);
                inFixed = false;
            }
            RunStarts();
            Each("Update");
            Resume(c => c.wait switch
            {
                WaitForEndOfFrame or WaitForFixedUpdate or Coroutine => false,
                WaitForSeconds => c.frame < frameCount && time >= c.until,
                CustomYieldInstruction y => c.frame < frameCount && !y.keepWaiting,
                _ => c.frame < frameCount,
            });
            Each("LateUpdate");
            Each("OnPreCull", mb => mb.GetComponent<Camera>() != null);
            Each("OnGUI");
            inEndOfFrame = true;
            Resume(c => c.wait is WaitForEndOfFrame && !(c.inEndOfFrame && c.frame == frameCount));
            inEndOfFrame = false;
            foreach (var d in destroyQueue.ToList()) if (d.due <= time + 1e-5f) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
            if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadScene(s, BuildScenes[s]); }
        }

        static void RunStarts()
        {
            foreach (var mb in Running())
                if (!mb.started && mb.enabledValue && !mb.destroyed && mb.go.Running) { mb.started = true; CallMessage(mb, "Start", null, false); }
        }

        internal static void RequestScene(int index)
        {
            if (index < 0 || index >= BuildScenes.Length) Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
            else pendingScene = index;
        }

        static void LoadScene(int index, string name)
        {
            foreach (var g in GameObject.all.ToList()) if (g.transform.parent is null && !g.keep && !g.asset) DestroyNow(g);
            active = new Scene { name = name, buildIndex = index };
            Build(() => SceneManager.sceneLoaded?.Invoke(active, LoadSceneMode.Single));
        }

        /// <summary>Runs build with messages held back, as in a scene being loaded: the objects it makes get Awake/OnEnable
        /// afterwards, in creation order, once all of them exist (so fields set after AddComponent are there for Awake).</summary>
        public static void Build(Action build)
        {
            var before = new HashSet<GameObject>(GameObject.all);
            quiet++;
            try { build(); } finally { quiet--; }
            if (quiet == 0)
                foreach (var g in GameObject.all.Where(g => !before.Contains(g)).ToList())
                    if (g.Running && (g.transform.parent is null || before.Contains(g.transform.parent.go))) Activate(g);
        }

        // ---- lifecycle ----
        internal static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            behaviours.Add(mb);
            CallMessage(mb, "Awake", null, false);
            if (mb.enabledValue && !mb.destroyed && mb.go.Running) SetEnabled(mb, true);
        }

        internal static void SetEnabled(MonoBehaviour mb, bool on)
        {
            if (mb.onEnabled == on) return;
            mb.onEnabled = on;
            CallMessage(mb, on ? "OnEnable" : "OnDisable", null, false);
        }

        internal static void Activate(GameObject go)
        {
            foreach (var t in go.transform.Subtree().ToList())
            {
                foreach (var a in t.go.comps.OfType<AudioSource>()) if (a.playOnAwake && a.enabledValue && t.go.Running && !a.isPlaying) a.Play();
                foreach (var mb in t.go.comps.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && t.go.Running) { if (!mb.awoken) Awaken(mb); else if (mb.enabledValue) SetEnabled(mb, true); }
            }
        }

        internal static List<MonoBehaviour> Collect(GameObject go) =>
            go.transform.Subtree().Where(t => t.go.activeInHierarchy).SelectMany(t => t.go.comps.OfType<MonoBehaviour>()).ToList();

        internal static void Disable(List<MonoBehaviour> list)
        {
            foreach (var mb in list) { StopCoroutines(c => c.owner == mb); if (!mb.destroyed) SetEnabled(mb, false); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.Running) Disable(Collect(g));
                foreach (var t in g.transform.Subtree().ToList())
                {
                    foreach (var mb in t.go.comps.OfType<MonoBehaviour>().ToList()) if (mb.awoken) CallMessage(mb, "OnDestroy", null, false);
                    foreach (var c in t.go.comps) c.destroyed = true;
                    t.go.destroyed = true;
                    GameObject.all.Remove(t.go);
                }
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(new List<MonoBehaviour> { mb });
                    if (mb.awoken) CallMessage(mb, "OnDestroy", null, false);
                }
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            obj.destroyed = true;
            behaviours.RemoveAll(b => b.destroyed);
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type t, string name, bool withArg = false)
        {
            if (methods.TryGetValue((t, name), out var ms) is false)
            {
                ms = new List<MethodInfo>();
                for (var ty = t; ty is not null && ty != typeof(MonoBehaviour); ty = ty.BaseType)
                    ms.AddRange(ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1));
                methods[(t, name)] = ms;
            }
            return ms.OrderBy(x => x.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            var m = FindMethod(mb.GetType(), name, withArg && arg is not null);
            if (m is null) return false;
            var ps = m.GetParameters();
            var r = Call(() => m.Invoke(mb, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) }));
            if (r is IEnumerator e) StartCoroutine(mb, e);
            return true;
        }

        internal static object Call(Func<object> f)
        {
            try { return f(); }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException && e.InnerException is not null ? e.InnerException : e;
                Exceptions.Add(inner);
                Write("[Exception] " + inner);
                return null;
            }
        }

        internal static void Write(string line) { Log.Add(line); if (Echo) Console.WriteLine(line); }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine is null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (c.done) return;
            bool more = Call(() => c.routine.MoveNext()) is true;
            if (!more || c.done)
            {
                if (c.done) return;
                c.done = true;
                coroutines.Remove(c);
                foreach (var w in c.waiters.ToList()) if (!w.done) Advance(w);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frameCount;
            c.inEndOfFrame = inEndOfFrame;
            if (c.wait is WaitForSeconds s) c.until = time + s.seconds;
            else if (c.wait is IEnumerator e and not CustomYieldInstruction) c.wait = StartCoroutine(c.owner, e);
            if (c.wait is Coroutine child)
            {
                if (child.done) c.wait = null; else child.waiters.Add(c);
            }
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var c in coroutines.ToList())
                if (!c.done && ready(c)) Advance(c);
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(which).ToList()) { c.done = true; coroutines.Remove(c); }
        }
    }

    public static class Time
    {
        public static float time => Host.time;
        public static float deltaTime => Host.inFixed ? Host.fixedDeltaTime : Host.FrameTime * Host.timeScale;
        public static float unscaledTime => Host.unscaledTime;
        /// <summary>
        /// A constant in this stub, unlike Unity, which measures the real length of the last frame.
        /// </summary>
        public static float unscaledDeltaTime => Host.FrameTime;
        /// <summary>
        /// Simulated time equal to unscaledTime, unlike Unity, which reports wall-clock time since
        /// startup.
        /// </summary>
        public static float realtimeSinceStartup => Host.unscaledTime;
        public static int frameCount => Host.frameCount;
        public static float timeScale { get => Host.timeScale; set => Host.timeScale = value; }
        public static float fixedDeltaTime { get => Host.fixedDeltaTime; set => Host.fixedDeltaTime = value; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }
    /// <summary>
    /// Only Single exists in this stub, while Unity also has Additive.
    /// </summary>
    public enum LoadSceneMode { Single }
    public static class SceneManager
    {
        /// <summary>
        /// A plain public field in this stub, so outside code can assign or invoke it directly,
        /// unlike Unity, where sceneLoaded is an event that only allows adding and removing
        /// handlers.
        /// </summary>
        public static UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => Host.active;
        public static void LoadScene(string sceneName) => Host.RequestScene(Array.IndexOf(Host.BuildScenes, sceneName));
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(sceneBuildIndex);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);
    public delegate void UnityAction<T0, T1>(T0 a, T1 b);
    public abstract class UnityEventBase { }
    public class UnityEvent : UnityEventBase
    {
        readonly System.Collections.Generic.List<UnityAction> calls = new();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}
