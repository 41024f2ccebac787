// Runs the example's host as a player would: the same commands, with what it printed, what it
// drew and the engine's script errors at hand for the assertions.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
    // Level 1's arm task, up to the carrier taking over; then the carrier parks.
    public static readonly string[] ArmTask = { "wait 6", "move truck1 onto Parking2", "wait 0.1", "click startani", "wait 7",
        "move truck1 onto Parking3", "wait 0.1", "click startani", "wait 6" };
    public static readonly string[] Park = { "move truck onto Parking", "wait 8" };

    public readonly List<string> output = new List<string>();
    public readonly Host host;

    // Starts a scene on a fresh prefs file holding the given int prefs ("key=value").
    public Play(int scene = 0, RuntimePlatform platform = RuntimePlatform.WindowsEditor, params string[] prefs)
    {
        host = new Host(platform, Path.GetTempFileName(), output.Add);
        GamePlayScript.life = 5;
        foreach (string[] p in prefs.Select(p => p.Split('='))) PlayerPrefs.SetInt(p[0], int.Parse(p[1]));
        host.Start(scene);
    }

    public Play Run(params string[] commands)
    {
        foreach (string c in commands) host.Run(c);
        Assert.Empty(Engine.errors);
        return this;
    }

    public bool Drawn(string name) { return Engine.draws.Any(d => d.name == name || d.text == name); }
    public static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    public static T Script<T>(string name) where T : Component { return Host.Named(name).GetComponent<T>(); }
}
