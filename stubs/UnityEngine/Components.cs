// Part of the stand-in for the Unity engine: physics, rendering, audio and animation components as plain data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // ---- physics (not simulated: values are held; collisions come from the host through SendMessage) ----
    public enum ForceMode2D { Force, Impulse }
    [Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, mass = 1, gravityScale = 1, drag, angularDrag = 0.05f;
        public bool isKinematic, simulated = true;
        public RigidbodyConstraints2D constraints;
        /// <summary>
        /// Reading Static gives Kinematic, since only the isKinematic flag is stored, unlike Unity,
        /// which keeps Static as a body type of its own.
        /// </summary>
        public RigidbodyType2D bodyType { get => isKinematic ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; set => isKinematic = value != RigidbodyType2D.Dynamic; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { if (!isKinematic) velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.fixedDeltaTime / mass; }
        /// <summary>
        /// The torque is added straight to angularVelocity, ignoring mode, inertia and the time
        /// step, unlike Unity, which scales it by the body's inertia and, in Force mode, by the
        /// fixed step.
        /// </summary>
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) { if (!isKinematic) angularVelocity += torque; }
        public void MovePosition(Vector2 p) => position = p;
        public void MoveRotation(float angle) => transform.rotation = Quaternion.Euler(0, 0, angle);
    }
    public class Rigidbody : Component { public Vector3 velocity; public bool isKinematic; }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        /// <summary>Host-set: colliders this one touches now (physics is not simulated).</summary>
        public readonly List<Collider2D> Touching = new();
        public bool IsTouching(Collider2D other) => Touching.Contains(other) || other.Touching.Contains(this);
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public class PolygonCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }
    public class EdgeCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }
    public class Collider : Component { }

    public struct ContactPoint2D { public Vector2 point, normal; public Collider2D collider, otherCollider; }
    public class Collision2D
    {
        public Collision2D(Collider2D collider, Collider2D otherCollider = null) { this.collider = collider; this.otherCollider = otherCollider; }
        public Collider2D collider, otherCollider;
        public ContactPoint2D[] contacts = new ContactPoint2D[0];
        public Vector2 relativeVelocity;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
    }
    public class Collision
    {
        public Collision(Collider collider) => this.collider = collider;
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct JointMotor2D { public float motorSpeed, maxMotorTorque; }
    public class Joint2D : Behaviour { public Rigidbody2D connectedBody; public Vector2 anchor, connectedAnchor; }
    public class HingeJoint2D : Joint2D { public JointMotor2D motor; public bool useMotor, useLimits; }

    // ---- rendering ----
    public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        readonly Dictionary<string, float> floats = new();
        public bool HasProperty(string name) => floats.ContainsKey(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public Material(Shader shader) => this.shader = shader;
        public Material(Material source) { color = source.color; shader = source.shader; name = source.name; floats = new(source.floats); }
        internal Material() { }
    }
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        internal Texture2D() : this(4, 4) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        /// <summary>
        /// Always gives the same eight bytes whatever the texture holds, unlike Unity, which
        /// encodes the texture's pixels.
        /// </summary>
        public byte[] EncodeToPNG() => new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
            new() { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
    }
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new();
        public int sortingOrder, sortingLayerID;
        public string sortingLayerName = "Default";
        /// <summary>
        /// Gives the same instance as material, whereas in Unity reading material makes a
        /// per-renderer copy of the shared one.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }
    public class MeshRenderer : Renderer { }
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public bool orthographic = true;
        public Color backgroundColor;
        public Rect rect = new(0, 0, 1, 1);
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c is not null && c.enabled);
        float UnitsPerPixel => orthographicSize * 2 / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
        public Vector3 WorldToScreenPoint(Vector3 p) { var d = p - transform.position; return new(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, d.z); }
    }

    // ---- animation ----
    public class RuntimeAnimatorController : Object { }
    public class Animator : Behaviour
    {
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController;
        public readonly List<string> Triggers = new();
        readonly Dictionary<string, object> values = new();
        public void SetTrigger(string name) => Triggers.Add(name);
        /// <summary>
        /// Does nothing in this stub, so a trigger stays in Triggers, unlike Unity, which clears
        /// it.
        /// </summary>
        public void ResetTrigger(string name) { }
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
        public int GetInteger(string name) => values.TryGetValue(name, out var v) ? (int)v : 0;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0;
        /// <summary>
        /// Only records the state name in Triggers, where Unity switches the animator to that
        /// state.
        /// </summary>
        public void Play(string stateName) => Triggers.Add(stateName);
    }

    // ---- audio ----
    public class AudioClip : Object
    {
        public float length { get; private set; } = 1;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new() { name = name, length = (float)lengthSamples / frequency };
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        float vol = 1;
        public float volume { get => vol; set => vol = Math.Clamp(value, 0, 1); }
        public bool loop, mute, playOnAwake = true;
        float start = -1, end = -1;
        public bool isPlaying => start >= 0 && Time.unscaledTime >= start && (loop || Time.unscaledTime < end);
        public float time => isPlaying ? Time.unscaledTime - start : 0;
        public void Play() => PlayDelayed(0);
        public void PlayDelayed(float delay) { if (clip is null) return; start = Time.unscaledTime + delay; end = start + clip.length; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1) { if (c is null) return; start = Time.unscaledTime; end = Math.Max(end, start + c.length); }
        public void Stop() => start = end = -1;
        /// <summary>
        /// Same as Stop in this stub, so playback cannot resume from where it paused, unlike Unity,
        /// where UnPause continues it.
        /// </summary>
        public void Pause() => Stop();
    }

    public class Font : Object { public Font() { } public Font(string name) => this.name = name; }
}
