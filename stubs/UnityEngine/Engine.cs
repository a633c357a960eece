// Stand-in for the Unity player's frame loop, written for this project: 50 frames per second of
// game time, each frame Start for new behaviours, FixedUpdate, the physics step, Update,
// coroutines and invokes, then pending destroys and scene loads. Messages are found by name on
// any access level; an exception in one is logged with its stack and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Roots holds the top-level objects, and AllObjects walks them depth-first. Each Step works
    /// from that walk: it advances coroutines from the routines list through Advance, whose stack
    /// lets a yielded IEnumerator run nested, and it applies queued destroys once they are due.
    /// While Build or Clone runs, suspended keeps Wake and ActiveChanged from calling Awake or
    /// OnEnable until the whole hierarchy exists. Reset clears this state and the statics of the
    /// other stubs.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly Behaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeAt;
        internal int lastFrame;
        internal Coroutine waitFor;
        internal bool done, nextFrame;
        internal Coroutine(Behaviour owner, IEnumerator e) { this.owner = owner; stack.Push(e); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly List<GameObject> Roots = new List<GameObject>();
        internal static double time;
        internal static int Frame { get; private set; }
        /// <summary>Where log lines go; each is prefixed with the game time.</summary>
        public static Action<string> LogSink = Console.WriteLine;
        static int suspended;
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static Action pendingSceneLoad;

        public static void Log(string message)
        {
            string line = $"[{time:F2}s] {message}";
            LogSink?.Invoke(line);
        }

        /// <summary>Empties the world: a fresh engine state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in AllObjects())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            Roots.Clear(); routines.Clear(); destroys.Clear();
            time = 0; Frame = 0; suspended = 0; pendingSceneLoad = null;
            Random.rng = new System.Random(1);
            Input.Reset();
            Physics2D.Reset();
            UnityEngine.EventSystems.EventSystem.Reset();
            UnityEngine.SceneManagement.SceneManager.Reset();
            Photon.Pun.PhotonNetwork.Reset();
        }

        /// <summary>Builds objects as a scene loads: none wakes until all of them exist.</summary>
        public static void Build(Action build)
        {
            suspended++;
            try { build(); }
            finally { suspended--; }
            foreach (GameObject go in Roots.ToArray()) ActiveChanged(go, false);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            var result = new List<GameObject>();
            void Walk(Transform t) { result.Add(t.gameObject); foreach (Transform c in t.children) Walk(c); }
            foreach (GameObject root in Roots.ToArray()) Walk(root.transform);
            return result;
        }

        static IEnumerable<Behaviour> LiveBehaviours() =>
            AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>().ToArray()).ToList();

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            Frame++;
            time = Frame * (double)FrameTime;
            Input.BeginFrame();
            Photon.Pun.PhotonNetwork.Service();
            foreach (Behaviour b in LiveBehaviours())
                if (!b.started && b.awoken && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            Send("FixedUpdate");
            Physics2D.Step(FrameTime);
            // LateUpdate is never sent, unlike Unity, which calls it after every Update.
            Send("Update");
            foreach (Coroutine r in routines.ToArray())
            {
                if (r.done || (r.nextFrame && r.lastFrame == Frame) || (r.waitFor != null && !r.waitFor.done) || time + 1e-4 < r.resumeAt) continue;
                Advance(r);
            }
            routines.RemoveAll(r => r.done);
            foreach (var d in destroys.Where(d => d.at <= time + 1e-4).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingSceneLoad != null)
            {
                Action load = pendingSceneLoad;
                pendingSceneLoad = null;
                foreach (GameObject root in Roots.ToArray()) if (!root.dontDestroyOnLoad) DestroyNow(root);
                load();
            }
        }

        static void Send(string message)
        {
            foreach (Behaviour b in LiveBehaviours())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
        }

        /// <summary>OnApplicationQuit to every behaviour, then every object is destroyed.</summary>
        public static void Quit()
        {
            foreach (Behaviour b in LiveBehaviours()) Call(b, "OnApplicationQuit");
            foreach (GameObject root in Roots.ToArray()) DestroyNow(root);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name; a returned IEnumerator runs as a coroutine.</summary>
        internal static bool Call(Behaviour b, string message, object arg = null)
        {
            MethodInfo m = Find(b.GetType(), message);
            if (m == null) return false;
            object result = Invoke(b, m, m.GetParameters().Length == 0 ? Array.Empty<object>() : new[] { arg });
            if (result is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
            return true;
        }

        public static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException ex) { Log("Exception: " + ex.InnerException); return null; }
        }

        internal static Coroutine StartRoutine(Behaviour owner, IEnumerator e)
        {
            var r = new Coroutine(owner, e);
            Advance(r);
            if (!r.done) routines.Add(r);
            return r;
        }

        internal static void StopRoutines(Behaviour owner)
        {
            foreach (Coroutine r in routines) if (r.owner == (object)owner) r.done = true;
        }

        static void Advance(Coroutine r)
        {
            r.lastFrame = Frame;
            r.waitFor = null;
            r.resumeAt = 0;
            r.nextFrame = false;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Log("Exception: " + ex); r.done = true; return; }
                if (!moved) { r.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: r.resumeAt = time + w.seconds; return;
                    case IEnumerator nested: r.stack.Push(nested); continue;
                    case Coroutine c: r.waitFor = c; return;
                    // Any other yielded value, null included, resumes in the next frame's
                    // coroutine pass; no other wait instruction gets its own timing.
                    default: r.nextFrame = true; return;
                }
            }
            r.done = true;
        }

        internal static IEnumerator Repeat(MonoBehaviour b, string method, float delay, float rate)
        {
            yield return new WaitForSeconds(delay);
            while (true)
            {
                Call(b, method);
                yield return new WaitForSeconds(rate);
            }
        }

        /// <summary>Runs an action after a delay, for as long as the owner stays alive and active.</summary>
        internal static Coroutine Schedule(Behaviour owner, float delay, Action action)
        {
            IEnumerator Later() { yield return new WaitForSeconds(delay); action(); }
            return StartRoutine(owner, Later());
        }

        internal static void Wake(Component c)
        {
            if (suspended > 0 || !(c is Behaviour b) || !c.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy) { b.enableCalled = true; Call(b, "OnEnable"); }
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            Call(b, "OnDisable");
        }

        /// <summary>Wakes or disables a hierarchy whose active state may have changed.</summary>
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (suspended > 0) return;
            if (now)
            {
                foreach (Component c in go.components.ToArray()) Wake(c);
                foreach (Transform child in go.transform.children.ToArray())
                    if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, false);
            }
            else if (wasActive)
            {
                foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true))
                {
                    Disable(b);
                    StopRoutines(b);
                }
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            destroys.Add((obj, time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var behaviours = go.GetComponentsInChildren<Behaviour>(true);
                foreach (Behaviour b in behaviours) Disable(b);
                foreach (Behaviour b in behaviours) if (b.awoken) Call(b, "OnDestroy");
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.destroyed = true;
                    foreach (Component c in t.gameObject.components) { c.destroyed = true; if (c is Behaviour b) StopRoutines(b); }
                }
                if (go.transform.parent == null) Roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                // A Transform is removed like any other component here, whereas Unity refuses to
                // destroy a Transform.
                if (c is Behaviour b) { Disable(b); StopRoutines(b); if (b.awoken) Call(b, "OnDestroy"); }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        /// <summary>Copies an object: a whole hierarchy with references inside it pointing at the copies.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<object, object>(), typeof(ScriptableObject));
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject clone;
            suspended++;
            try
            {
                clone = CloneTree(source, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map, typeof(Component));
                clone.name = source.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, false);
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            }
            finally { suspended--; }
            ActiveChanged(clone, false);
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag };
            dst.activeSelfFlag = src.activeSelf;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(dst);
                dst.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(dst.transform, false);
            return dst;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, Type stop)
        {
            for (Type t = src.GetType(); t != stop && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, which copies only public or [SerializeField] fields of
                    // serializable types, this copies every field that is neither readonly nor
                    // [NonSerialized], private ones included; readonly fields keep their
                    // constructor values.
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object m) ? m : o;
                case UnityEvent e: return e.Remap(x => (Object)Remap(x, map));
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Remap(item, map));
                    return newList;
                // Other reference values, such as dictionaries or plain class instances, end up
                // shared between original and copy, where Unity deep-copies serializable classes
                // and leaves dictionaries out.
                default: return value;
            }
        }
    }
}
