// Stand-in for Unity's built-in components the scripts use: Physics2D (Rigidbody2D, colliders,
// overlap queries and trigger/collision messages), Animator (parameters, and clip events standing
// in for animation clips), Input (a device fed by the host), Camera, Sprite, SpriteRenderer,
// AudioSource and ParticleSystem. Written from the callers and the engine's documented behaviour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Physics2D.Step first moves the Rigidbody2D bodies on active objects. It then tests each pair
    /// of enabled colliders that has at least one rigidbody and does not share one, and compares
    /// that set with the previous step's to send Enter and Exit messages. Animator parameter
    /// changes schedule or cancel ClipEvent messages through Engine.Schedule. Input reports keys
    /// set through SetKey from the next BeginFrame onward.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        RigidbodyType2D type;
        public float mass = 1f;
        /// <summary>Linear drag: velocity shrinks by 1/(1 + drag * dt) each step.</summary>
        public float drag;
        public Vector2 velocity;
        [NonSerialized] Vector2 force;
        [NonSerialized] Vector2? moveTo;

        public RigidbodyType2D bodyType
        {
            get => type;
            set { type = value; if (value == RigidbodyType2D.Static) velocity = Vector2.zero; }
        }
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
        public float rotation
        {
            get => transform.eulerAngles.z;
            set => transform.rotation = Quaternion.Euler(0, 0, value);
        }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (type != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) velocity += f / mass; else force += f;
        }

        public void MovePosition(Vector2 p) => moveTo = p;

        internal void Step(float dt)
        {
            if (type == RigidbodyType2D.Static) { force = Vector2.zero; moveTo = null; return; }
            if (moveTo.HasValue) { position = moveTo.Value; moveTo = null; }
            // Dynamic bodies get no gravity here and nothing pushes overlapping bodies apart,
            // whereas Unity applies Physics2D.gravity times gravityScale and resolves non-trigger
            // contacts.
            if (type == RigidbodyType2D.Dynamic)
            {
                velocity += force / mass * dt;
                velocity *= 1f / (1f + dt * drag);
            }
            force = Vector2.zero;
            if (velocity.sqrMagnitude > 0) position += velocity * dt;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal Vector2 Center => transform.position;
        /// <summary>Half extents of the shape's bounding box, in world units.</summary>
        internal virtual Vector2 Half => Vector2.zero;
        internal virtual float Radius => -1;

        internal bool Overlaps(Vector2 c, float r, Vector2 half)
        {
            Vector2 d = c - Center;
            if (r >= 0 && Radius >= 0) return d.magnitude <= r + Radius;
            if (r >= 0 || Radius >= 0)
            {
                // circle against box: the box's nearest point to the circle's centre
                Vector2 bc = r >= 0 ? Center : c, bh = r >= 0 ? Half : half, cc = r >= 0 ? c : Center;
                float cr = r >= 0 ? r : Radius;
                Vector2 p = new Vector2(Mathf.Clamp(cc.x, bc.x - bh.x, bc.x + bh.x), Mathf.Clamp(cc.y, bc.y - bh.y, bc.y + bh.y));
                return (p - cc).magnitude <= cr;
            }
            // Boxes stay axis-aligned around the transform position: rotation is ignored, unlike
            // Unity, where a BoxCollider2D turns with its transform.
            return Mathf.Abs(d.x) <= half.x + Half.x && Mathf.Abs(d.y) <= half.y + Half.y;
        }
        internal bool Overlaps(Collider2D o) => Overlaps(o.Center, o.Radius, o.Half);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Half { get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static void Reset() => touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Live() => Engine.AllObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Live().Where(c => c.Overlaps(point, radius, Vector2.zero)).ToArray();

        /// <summary>Moves the bodies, then sends enter/exit for pairs that began or stopped overlapping.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
                body.Step(dt);
            List<Collider2D> cols = Live();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Rigidbody2D a = cols[i].attachedRigidbody, b = cols[j].attachedRigidbody;
                    if ((a != null || b != null) && a != b && cols[i].Overlaps(cols[j])) now.Add((cols[i], cols[j]));
                }
            // Only Enter and Exit are sent; Unity also sends OnTriggerStay2D and OnCollisionStay2D
            // while a pair keeps overlapping.
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Notify(pair, "Enter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Notify(pair, "Exit");
            touching = now;
        }

        static void Notify((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            void To(Collider2D self, Collider2D other)
            {
                if (self.destroyed || !self.gameObject.activeInHierarchy) return;
                object arg = trigger ? other : (object)new Collision2D { collider = other };
                foreach (Behaviour b in self.gameObject.components.OfType<Behaviour>().ToArray())
                    Engine.Call(b, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
            }
            To(pair.a, pair.b);
            To(pair.b, pair.a);
        }
    }

    /// <summary>"When parameter P becomes V (or, with no parameter, when the object starts), after
    /// S seconds send message M to this object": what an animation clip's event would do.</summary>
    public class ClipEvent
    {
        public string parameter;
        public object value;
        public float delay;
        public string message;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] readonly List<(ClipEvent e, Coroutine pending)> playing = new List<(ClipEvent, Coroutine)>();
        public List<ClipEvent> clipEvents = new List<ClipEvent>();

        /// <summary>
        /// A parameter never set reads as false or 0, and Set stores any name without a warning;
        /// Unity's Animator knows only its controller's parameters and warns about others.
        /// </summary>
        object Get(string n) => parameters.TryGetValue(n, out object v) ? v : null;
        public bool GetBool(string n) => Get(n) is bool b && b;
        public float GetFloat(string n) => Get(n) is float f ? f : 0f;
        public int GetInteger(string n) => Get(n) is int i ? i : 0;
        public void SetBool(string n, bool v) => Set(n, v);
        public void SetFloat(string n, float v) => Set(n, v);
        public void SetInteger(string n, int v) => Set(n, v);

        void Set(string n, object v)
        {
            object old = Get(n);
            parameters[n] = v;
            if (Convert.ToDouble(old ?? 0) == Convert.ToDouble(v)) return;
            // leaving the state cancels the clip's events that have not fired yet
            foreach (var p in playing.Where(p => p.e.parameter == n)) p.pending.done = true;
            playing.RemoveAll(p => p.pending.done);
            foreach (ClipEvent e in clipEvents.Where(e => e.parameter == n && Convert.ToDouble(e.value) == Convert.ToDouble(v)))
                Fire(e);
        }

        void Fire(ClipEvent e) => playing.Add((e, Engine.Schedule(this, e.delay, () => gameObject.SendMessage(e.message))));

        void Start()
        {
            foreach (ClipEvent e in clipEvents.Where(e => e.parameter == null)) Fire(e);
        }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, J, K, L, N, S, W, Escape,
        Alpha1, Alpha2, Alpha3, Alpha4, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1
    }

    /// <summary>A device stand-in: the host holds keys down and lets them go; states change per frame.</summary>
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }

        internal static void Reset() { held.Clear(); previous.Clear(); next.Clear(); mousePosition = Vector3.zero; }
        public static void SetKey(KeyCode key, bool down) { if (down) next.Add(key); else next.Remove(key); }
        internal static void BeginFrame() { previous = held; held = new HashSet<KeyCode>(next); }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && previous.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
        static KeyCode Key(string name) => char.IsDigit(name[0]) ? Enum.Parse<KeyCode>("Alpha" + name) : Enum.Parse<KeyCode>(name, true);

        public static bool GetButton(string button) => GetKey(Button(button));
        public static bool GetButtonDown(string button) => GetKeyDown(Button(button));
        public static bool GetButtonUp(string button) => GetKeyUp(Button(button));
        /// <summary>
        /// Only "Fire1" is mapped, and only to the left mouse button; any other name reads
        /// KeyCode.None, where Unity throws for a button not set up in its input settings.
        /// </summary>
        static KeyCode Button(string button) => button == "Fire1" ? KeyCode.Mouse0 : KeyCode.None;

        public static float GetAxisRaw(string axis) => axis == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);
        static float Axis(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1 : 0;
    }

    public class Camera : Behaviour
    {
        public const int ScreenWidth = 1920, ScreenHeight = 1080;
        public float orthographicSize = 5f;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        float PixelsPerUnit => ScreenHeight / (2 * orthographicSize);

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (s.x - ScreenWidth / 2f) / PixelsPerUnit, p.y + (s.y - ScreenHeight / 2f) / PixelsPerUnit, p.z + s.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            // z is always 0 here, while Unity returns the point's depth in front of the camera.
            return new Vector3((w.x - p.x) * PixelsPerUnit + ScreenWidth / 2f, (w.y - p.y) * PixelsPerUnit + ScreenHeight / 2f, 0);
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(string name) => new Sprite { name = name };
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized] public int playCount;
        public void Play() => playCount++;
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] public int playCount;
        public void Play() => playCount++;
    }
}
