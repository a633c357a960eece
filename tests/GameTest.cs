using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host on a fresh engine and an empty save folder, then plays
/// command lines as a user would.</summary>
public abstract class GameTest
{
    protected static readonly string Saves = Path.Combine(Path.GetTempPath(), "rpg-tests-" + Environment.ProcessId);
    protected readonly List<string> Output = new List<string>();

    static GameTest()
    {
        // ItemSaveIO reads the path once, so it is set before any test touches it
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Saves);
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(Saves, true);
    }

    protected GameTest()
    {
        Directory.CreateDirectory(Saves);
        foreach (string file in Directory.GetFiles(Saves)) File.Delete(file);
        Engine.LogSink = Output.Add;
        Host.Output = Output.Add;
        Host.Start();
    }

    protected void Play(string script)
    {
        foreach (string line in script.Split('\n')) Host.Execute(line);
    }

    protected static readonly string[] Classes = { "Knight", "Archer", "Mage" };

    /// <summary>Creates a character of that class on an empty slot and waits until it stands in the start map.</summary>
    protected void NewCharacter(int characterClass, int slot = 1, string start = "StartOffline")
    {
        Play($"click NewGame\nclick Slot{slot}\nclick \"New Character/{Classes[characterClass]}\"\nclick {start}\nwait 1.5");
    }

    /// <summary>Opens the bag, walks onto each pickup and presses E.</summary>
    protected void PickUp(params string[] pickups)
    {
        if (Find("InventoryPanel") == null) Play("press B");
        foreach (string name in pickups)
        {
            Avatar.transform.position = Find(name).transform.position;
            Play("wait 0.1\npress E\nwait 0.1");
            Avatar.transform.position = Vector3.zero;
            Play("wait 0.1");
        }
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static GameObject Avatar => GameObject.Find("PlayerAvatar(Clone)");
    protected static PlayerStats Stats => Avatar.GetComponent<PlayerStats>();
    protected static PlayerLeveling Leveling => Avatar.GetComponent<PlayerLeveling>();
    protected string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    protected bool Logged(string text) => Output.Any(l => l.Contains(text));
    protected int Count(string text) => Output.Count(l => l.Contains(text));
}
