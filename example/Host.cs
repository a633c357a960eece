// The host program: Unity's part and no more. It registers the scenes and prefabs that World.cs
// builds, runs the frame loop and turns a command script into keyboard, mouse and pointer input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static bool Quit { get; private set; }
    /// <summary>Where `show` and script errors go.</summary>
    public static Action<string> Output = Console.WriteLine;

    /// <summary>A fresh engine with the scenes and prefabs registered and the menu loaded.</summary>
    public static void Start()
    {
        Engine.Reset();
        Resources.Clear();
        Quit = false;
        World.RegisterPrefabs();
        World.RegisterScenes();
        SceneManager.LoadScene(0);
        Engine.Step();
    }

    public static void Run(string script)
    {
        foreach (string line in script.Split('\n'))
        {
            if (Quit) return;
            Execute(line);
        }
        if (!Quit) Execute("quit");
    }

    /// <summary>Words split on spaces; "double quotes" keep a name with spaces in one word.</summary>
    static string[] Words(string line) => System.Text.RegularExpressions.Regex.Matches(line.Trim(), "\"([^\"]*)\"|(\\S+)")
        .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    static KeyCode Key(string s) => Enum.Parse<KeyCode>(s, true);

    public static void Execute(string line)
    {
        string[] w = Words(line);
        if (w.Length == 0 || w[0].StartsWith("#") || Quit) return;
        try
        {
            switch (w[0])
            {
                case "wait": Engine.Run(Num(w[1])); break;
                case "press": Input.SetKey(Key(w[1]), true); Engine.Step(); Input.SetKey(Key(w[1]), false); Engine.Step(); break;
                case "hold": Input.SetKey(Key(w[1]), true); Engine.Run(Num(w[2])); Input.SetKey(Key(w[1]), false); Engine.Step(); break;
                case "down": Input.SetKey(Key(w[1]), true); Engine.Step(); break;
                case "up": Input.SetKey(Key(w[1]), false); Engine.Step(); break;
                case "mouse":
                    Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Num(w[1]), Num(w[2]), 0));
                    EventSystem.PointerOverUI = false;
                    Engine.Step();
                    break;
                case "click": case "rclick": Click(Find(w[1]), w[0] == "click"); Engine.Step(); break;
                case "enter": Pointer<IPointerEnterHandler>(w[1], (h, d) => h.OnPointerEnter(d)); break;
                case "exit": Pointer<IPointerExitHandler>(w[1], (h, d) => h.OnPointerExit(d)); break;
                case "drag":
                    GameObject from = Find(w[1]), to = Find(w[2]);
                    var data = new PointerEventData();
                    EventSystem.PointerOverUI = true;
                    ExecuteEvents.ExecuteHierarchy<IBeginDragHandler>(from, data, (h, d) => h.OnBeginDrag(d));
                    ExecuteEvents.ExecuteHierarchy<IDragHandler>(from, data, (h, d) => h.OnDrag(d));
                    if (to != null) ExecuteEvents.ExecuteHierarchy<IDropHandler>(to, data, (h, d) => h.OnDrop(d));
                    ExecuteEvents.ExecuteHierarchy<IEndDragHandler>(from, data, (h, d) => h.OnEndDrag(d));
                    Engine.Step();
                    break;
                case "join":
                    var player = PhotonNetwork.AddRemotePlayer(w[1]);
                    PhotonNetwork.Spawn("PhotonPrefabs/PlayerAvatar", new Vector3(Num(w[2]), Num(w[3]), 0), Quaternion.identity, player);
                    Engine.Step();
                    break;
                case "show": Output(Show(w.Length > 1 ? Find(w[1]) : null)); break;
                case "quit": Engine.Quit(); Quit = true; break;
                default: throw new ArgumentException("unknown command");
            }
        }
        catch (Exception ex) when (!(ex is OutOfMemoryException))
        {
            Output($"error: '{line.Trim()}': {ex.Message}");
        }
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    static void Click(GameObject target, bool left)
    {
        EventSystem.PointerOverUI = true;
        Button button = target.GetComponent<Button>();
        if (left && button != null && button.IsInteractable()) { button.onClick.Invoke(); return; }
        var data = new PointerEventData { button = left ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right };
        ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(target, data, (h, d) => h.OnPointerClick(d));
    }

    static void Pointer<T>(string name, Action<T, PointerEventData> call) where T : IEventSystemHandler
    {
        EventSystem.PointerOverUI = true;
        ExecuteEvents.ExecuteHierarchy(Find(name), new PointerEventData(), call);
        Engine.Step();
    }

    /// <summary>The active hierarchy, or the part under one object: names, positions and UI state.</summary>
    public static string Show(GameObject under)
    {
        var sb = new StringBuilder();
        void Walk(GameObject go, int depth)
        {
            if (!go.activeInHierarchy) return;
            Vector3 p = go.transform.position;
            sb.Append(new string(' ', depth * 2)).Append(go.name).Append(FormattableString.Invariant($" ({p.x:F2}, {p.y:F2})"));
            Text text = go.GetComponent<Text>();
            if (text != null) sb.Append(" text=\"").Append(text.text.Replace("\n", "\\n")).Append('"');
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) sb.Append(FormattableString.Invariant($" slider={slider.value}/{slider.maxValue}"));
            Image image = go.GetComponent<Image>();
            if (image != null && image.sprite != null) sb.Append(" image=").Append(image.sprite.name).Append(image.enabled ? "" : " (hidden)");
            sb.Append('\n');
            foreach (Transform child in go.transform) Walk(child.gameObject, depth + 1);
        }
        foreach (GameObject go in under != null ? new[] { under } : Engine.Roots.ToArray()) Walk(go, 0);
        return sb.ToString().TrimEnd();
    }
}
