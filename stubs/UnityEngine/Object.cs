// Part of the stand-in for the Unity engine: Object (null semantics, Destroy, Instantiate) and GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal bool destroyed;
        readonly int id = ++nextId;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }
        public override string ToString() => name;

        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b ? this == b : o is null && !Alive(this);
        public override int GetHashCode() => id;

        public static void Destroy(Object obj, float t = 0) { if (obj is not null) Host.destroyQueue.Add((obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            // A GameObject that has a parent is skipped without any message here, where Unity logs
            // a warning that only root objects can be kept across loads.
            if (go is not null && go.transform.parent is null) go.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null, null, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, null, null, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Clone(original, null, null, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, position, rotation, null, true);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, position, rotation, parent, true);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.Live().SelectMany(g => g.comps).Concat<Object>(GameObject.Live()).OfType<T>().ToArray();

        static T Clone<T>(T original, Vector3? pos, Quaternion? rot, Transform parent, bool worldStays) where T : Object
        {
            var src = original as GameObject ?? (original as Component)?.gameObject;
            // Anything that is neither a GameObject nor a Component comes back as the same
            // instance here, whereas Unity's Instantiate makes a new copy of an asset such as a
            // Material.
            if (src is null) return original; // assets (Sprite, Material...) are shared
            var map = new Dictionary<Object, Object>();
            Host.quiet++;
            var root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var (o, c) in map.ToList()) if (o is Component oc && oc is not Transform) CopyFields(oc, (Component)c, map);
            var t = root.transform;
            if (parent is not null) t.SetParent(parent, false);
            if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
            else if (worldStays) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            Host.quiet--;
            if (root.Running && Host.quiet == 0) Host.Activate(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { activeSelfValue = src.activeSelf, tagValue = src.tag, layer = src.layer };
            map[src] = go;
            var st = src.transform; var t = st is RectTransform sr ? go.UseRectTransform() : go.transform;
            if (t is RectTransform r) (r.anchoredPosition, r.sizeDelta) = (((RectTransform)st).anchoredPosition, ((RectTransform)st).sizeDelta);
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[st] = t;
            foreach (var c in src.comps.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = go; go.comps.Add(n); map[c] = n;
                if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
            }
            foreach (Transform ch in st) CloneTree(ch.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var ty = from.GetType(); ty != typeof(MonoBehaviour) && ty != typeof(Behaviour) && ty != typeof(Component); ty = ty.BaseType)
            {
                bool engine = ty.Assembly == typeof(Object).Assembly;
                foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        || typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() != typeof(List<>))) continue;
                    // Each UnityEvent field gets a new empty event, so the clone keeps none of the
                    // source's listeners; Unity serializes persistent listeners and copies them to
                    // the clone.
                    if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) { f.SetValue(to, Activator.CreateInstance(f.FieldType)); continue; }
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            if (v is Array a)
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) n.Add(CopyValue(e, map));
                return n;
            }
            // An instance of a plain class is shared by source and clone here; Unity serializes a
            // [Serializable] class by value, so the clone gets its own copy.
            return v;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new();
        internal readonly List<Component> comps = new();
        internal bool activeSelfValue = true, keep, asset;
        internal string tagValue = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { this.name = name; comps.Add(new Transform { go = this }); all.Add(this); }
        public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }

        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag, and CompareTag and the tag searches below just compare
        /// strings; Unity throws or logs an error for a tag not defined in the Tag Manager.
        /// </summary>
        public string tag { get => tagValue; set => tagValue = value; }
        public bool CompareTag(string t) => tagValue == t;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject root => transform.root.gameObject;
        internal bool Running => activeInHierarchy && !root.asset;
        internal static IEnumerable<GameObject> Live() => all.Where(g => g.Running);

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            var running = Running && Host.quiet == 0 ? Host.Collect(this) : null;
            activeSelfValue = value;
            if (Host.quiet > 0) return;
            if (running is not null) { Host.Disable(running); foreach (var t in transform.Subtree()) foreach (var a in t.go.comps.OfType<AudioSource>()) a.Stop(); }
            else if (Running) Host.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (t == typeof(RectTransform)) return transform as RectTransform ?? UseRectTransform();
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (!r.m_Type0.IsAbstract && GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this; comps.Add(c);
            if (Running && Host.quiet == 0 && c is MonoBehaviour mb) Host.Awaken(mb);
            return c;
        }

        internal RectTransform UseRectTransform()
        {
            var (o, r) = (transform, new RectTransform { go = this, parentT = transform.parentT });
            (r.localPosition, r.localRotation, r.localScale) = (o.localPosition, o.localRotation, o.localScale);
            r.children.AddRange(o.children);
            foreach (var c in o.children) c.parentT = r;
            if (o.parentT is not null) o.parentT.children[o.parentT.children.IndexOf(o)] = r;
            o.destroyed = true;
            return (RectTransform)(comps[0] = r);
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
        public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Subtree().Where(x => includeInactive || x.gameObject.activeInHierarchy).SelectMany(x => x.gameObject.comps.OfType<T>()).ToArray();
        public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            for (var t = transform; t is not null; t = t.parent) if (includeInactive || t.gameObject.activeInHierarchy) r.AddRange(t.gameObject.comps.OfType<T>());
            return r.ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool got = false;
            foreach (var c in comps.ToList()) if (c is MonoBehaviour mb && !mb.destroyed) got |= Host.CallMessage(mb, methodName, value, true);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var g in Live())
            {
                if (g.name != parts[^1]) continue;
                var t = g.transform; int i = parts.Length - 2;
                for (; i >= 0 && t.parent is not null && t.parent.name == parts[i]; i--) t = t.parent;
                if (i < 0 && (!name.StartsWith("/") || t.parent is null)) return g;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) => Live().FirstOrDefault(g => g.tagValue == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Live().Where(g => g.tagValue == tag).ToArray();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
