// Stand-in for the Unity engine: only the members the scripts in src/ call, plus Engine, which example/ drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public enum KeyCode { Q, R }
    public enum ForceMode2D { Impulse }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right => new(1, 0, 0);
        public static Vector3 left => new(-1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
            return new(ax * sin, ay * sin, az * sin, MathF.Cos(half));
        }

        internal Quaternion Inverse() => new(-x, -y, -z, w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * q.Inverse();
            return new(r.x, r.y, r.z);
        }
    }

    /// <summary>
    /// deltaTime is fixed at 0.02 here, so every frame lasts the same time; in Unity it is the
    /// measured time since the last frame.
    /// </summary>
    public static class Time { public const float deltaTime = 0.02f; }

    public static class Input
    {
        // The start sets these; pressed is cleared at the end of each frame.
        public static float horizontal;
        public static HashSet<string> pressed = new();
        /// <summary>
        /// The axis name is ignored and the value is returned unsmoothed; Unity reads the named
        /// axis, and GetAxis eases keyboard input toward its target.
        /// </summary>
        public static float GetAxis(string axis) => horizontal;
        public static float GetAxisRaw(string axis) => horizontal;
        public static bool GetButtonDown(string button) => pressed.Contains(button);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public class Object
    {
        public static void Destroy(GameObject obj) => Engine.dead.Add(obj);

        /// <summary>
        /// Only the object's own components are copied, not its children, and the copy's Awake
        /// waits for the next Frame; Unity clones the whole hierarchy and runs Awake during the
        /// Instantiate call.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            var copies = original.components.ToDictionary(c => c, c => c is Transform ? copy.transform : c.CopyTo(copy));
            // A field that points at one of the original's components points at its copy.
            foreach (var (c, f) in copies.Values.SelectMany(c => c.GetType().GetFields(Engine.Members), (c, f) => (c, f)))
            {
                if (f.GetValue(c) is Component old && copies.ContainsKey(old))
                {
                    f.SetValue(c, copies[old]);
                }
            }
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)new T().CopyTo(this);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            owner.components.Add(c);
            return c;
        }
    }

    public class MonoBehaviour : Component { internal bool started; }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.Euler(0, 0, 0);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value + parent.position * -1);
        }

        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
        public Vector3 right => rotation * Vector3.right;
        public void Rotate(float x, float y, float z) => localRotation *= Quaternion.Euler(x, y, z);
    }

    public class SpriteRenderer : Component { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new(velocity.x + force.x / mass, velocity.y + force.y / mass);
    }

    public class Collider2D : Component { public bool isTrigger; }

    public class BoxCollider2D : Collider2D { public Vector2 size = new(1, 1); }

    public class Collision2D { public Collider2D collider; }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }

    public class Slider : Component
    {
        public float maxValue = 1;
        float current;
        public float value { get => current; set => current = Math.Clamp(value, 0, maxValue); }
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        // The scene changes at the end of the frame.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.pending = sceneName;
    }
}

// Not Unity's: the loop that the start (example/) drives, a call a frame.
public static class Engine
{
    internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public static List<GameObject> objects = new();
    public static Action<string> build;
    public static string scene, pending;
    internal static HashSet<GameObject> dead = new();
    static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new();

    public static List<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();

    public static void Load(string name)
    {
        (pending, scene) = (null, name);
        objects.Clear();
        contacts.Clear();
        build(name);
    }

    // click stands for the UI's event handling, between Start and Update.
    public static void Frame(Action click = null)
    {
        var fresh = All<MonoBehaviour>().Where(b => !b.started).ToList();
        fresh.ForEach(b => { b.started = true; Call(b, "Awake"); });
        fresh.ForEach(b => Call(b, "Start"));
        click?.Invoke();
        All<MonoBehaviour>().ForEach(b => Call(b, "Update"));
        // Physics steps once after Update here; Unity runs physics in its fixed-step loop before
        // Update.
        Step();
        objects.RemoveAll(Gone);
        dead.Clear();
        Input.pressed.Clear();
        if (pending != null)
        {
            Load(pending);
        }
    }

    static bool Gone(GameObject o) => o != null && (dead.Contains(o) || Gone(o.transform.parent?.gameObject));

    static void Call(MonoBehaviour b, string method, object arg = null) =>
        b.GetType().GetMethod(method, Members)?.Invoke(b, arg == null ? null : new[] { arg });

    static void Step()
    {
        var boxes = All<BoxCollider2D>();
        foreach (var rb in All<Rigidbody2D>())
        {
            var t = rb.transform;
            var box = rb.GetComponent<BoxCollider2D>();
            float half = box.size.y / 2, bottom = t.position.y - half;
            rb.velocity.y -= 9.81f * rb.gravityScale * Time.deltaTime;
            t.position += new Vector3(rb.velocity.x, rb.velocity.y, 0) * Time.deltaTime;
            // A falling body rests on top of a solid collider that has no Rigidbody2D and is not its child's.
            foreach (var g in boxes.Where(g => !g.isTrigger && g.GetComponent<Rigidbody2D>() == null && g.transform.parent != t))
            {
                float top = g.transform.position.y + g.size.y / 2;
                if (rb.velocity.y <= 0 && bottom >= top - 0.01f && t.position.y - half < top
                    && Math.Abs(t.position.x - g.transform.position.x) < (box.size.x + g.size.x) / 2)
                {
                    t.position = new(t.position.x, top + half, 0);
                    rb.velocity.y = 0;
                }
            }
        }
        // Contacts are reported between any two touching boxes, even when neither has a
        // Rigidbody2D; Unity reports 2D contacts only when at least one of the pair has one.
        var now = new HashSet<(BoxCollider2D, BoxCollider2D)>(
            from a in boxes
            from b in boxes
            where boxes.IndexOf(a) < boxes.IndexOf(b) && a.gameObject != b.gameObject
                && a.transform.parent != b.transform && b.transform.parent != a.transform && Touch(a, b)
            select (a, b));
        foreach (var (a, b) in now.Except(contacts))
        {
            Send(a, b, "Enter");
        }
        foreach (var (a, b) in contacts.Except(now))
        {
            Send(a, b, "Exit");
        }
        contacts = now;
    }

    static bool Touch(BoxCollider2D a, BoxCollider2D b)
    {
        Vector3 p = a.transform.position, q = b.transform.position;
        return Math.Abs(p.x - q.x) <= (a.size.x + b.size.x) / 2 + 0.01f && Math.Abs(p.y - q.y) <= (a.size.y + b.size.y) / 2 + 0.01f;
    }

    // Both sides hear of a contact, as a trigger's if either collider is one.
    static void Send(Collider2D a, Collider2D b, string when)
    {
        bool trigger = a.isTrigger || b.isTrigger;
        foreach (var (to, other) in new[] { (a, b), (b, a) })
        {
            foreach (var m in to.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(m, (trigger ? "OnTrigger" : "OnCollision") + when + "2D", trigger ? other : new Collision2D { collider = other });
            }
        }
    }
}
