// Stand-in for Unity's UI, event system, scene management and Resources: Canvas, Text, Image,
// Button (onClick), Slider, Selectable, EventSystem (pointer over UI), the pointer/drag/drop
// handler interfaces, scenes and prefabs that the host registers. Written from the callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>Registers a prefab or asset under a path; a prefab leaves the scene and never wakes.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                go.isAsset = true;
                Engine.Roots.Remove(go);
            }
            assets[path.Replace('\\', '/')] = asset;
        }
        public static void Clear() => assets.Clear();
        public static Object Load(string path) => assets.TryGetValue(path.Replace('\\', '/'), out Object o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Persistent calls (a target object, a method name and its argument), as the inspector
    /// wires them, so a copied prefab calls its own copies; plus listeners added in code.</summary>
    public class UnityEvent
    {
        readonly List<(Object target, string method, object arg)> calls = new List<(Object, string, object)>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void AddPersistentListener(Object target, string method, object arg = null) => calls.Add((target, method, arg));

        public void Invoke()
        {
            foreach (var (target, method, arg) in calls.ToArray())
            {
                if (target == null) continue;
                MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .First(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                Engine.Invoke(target, m, arg == null ? Array.Empty<object>() : new[] { arg });
            }
            foreach (UnityAction l in listeners.ToArray()) l();
        }

        internal UnityEvent Remap(Func<Object, Object> map)
        {
            var copy = new UnityEvent();
            foreach (var (target, method, arg) in calls) copy.calls.Add((map(target), method, arg));
            copy.listeners.AddRange(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public bool IsInteractable() => interactable && enabled;
    }

    public class Button : Selectable
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Selectable
    {
        float max = 1, current;
        public float maxValue { get => max; set { max = value; this.value = current; } }
        /// <summary>
        /// Clamps to 0 through maxValue. Unity's Slider also has a settable minValue and a
        /// whole-numbers option, so in this stub the floor is always 0 and values are never
        /// rounded.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp(value, 0, max); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        static EventSystem currentSystem;
        /// <summary>Set by the host: true while the pointer is on a UI object.</summary>
        public static bool PointerOverUI;
        public static EventSystem current => currentSystem;
        internal static void Reset() { currentSystem = null; PointerOverUI = false; }
        void OnEnable() { if (currentSystem == null) currentSystem = this; }
        void OnDisable() { if (currentSystem == this) currentSystem = null; }
        /// <summary>
        /// Returns only the static flag the host sets, the same for every EventSystem, where Unity
        /// raycasts the pointer against the UI.
        /// </summary>
        public bool IsPointerOverGameObject() => PointerOverUI;
    }

    public class StandaloneInputModule : Behaviour { }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button;
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    /// <summary>Sends a pointer event to the first object, from the target up its parents, that handles it.</summary>
    public static class ExecuteEvents
    {
        /// <summary>
        /// Returns whether any object handled the event, where Unity's ExecuteHierarchy returns the
        /// handling GameObject or null. An exception from a handler is logged, and the search still
        /// stops at that object.
        /// </summary>
        public static bool ExecuteHierarchy<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> handler) where T : IEventSystemHandler
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.components.OfType<T>().Where(h => !(h is Behaviour b) || b.enabled).ToList();
                if (handlers.Count == 0) continue;
                foreach (T h in handlers)
                {
                    try { handler(h, data); }
                    catch (Exception ex) { Engine.Log("Exception: " + ex); }
                }
                return true;
            }
            return false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The host registers its scenes in build order; the index is the build index.</summary>
        public static void Register(string name, Action build) => scenes.Add((name, build));
        internal static void Reset() { scenes.Clear(); sceneLoaded = null; active = default; }
        public static Scene GetActiveScene() => active;

        public static void LoadScene(string name) => LoadScene(scenes.FindIndex(s => s.name == name));
        /// <summary>Loads at the end of the frame: the old scene's objects go, except those kept across loads.</summary>
        public static void LoadScene(int buildIndex)
        {
            if (buildIndex < 0 || buildIndex >= scenes.Count) { Debug.LogError("Scene " + buildIndex + " is not registered"); return; }
            Engine.pendingSceneLoad = () =>
            {
                active = new Scene { name = scenes[buildIndex].name, buildIndex = buildIndex };
                Engine.Build(scenes[buildIndex].build);
                sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            };
        }
    }
}
