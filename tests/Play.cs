// Runs the example's host as a player would: the same commands, with the output and the
// engine's script errors at hand for the assertions.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
    public readonly List<string> output = new List<string>();
    public readonly Host host;

    public Play(int scene = 0, RuntimePlatform platform = RuntimePlatform.WindowsEditor)
    {
        host = new Host(platform, Path.GetTempFileName(), output.Add);
        host.Start(scene);
    }

    public Play Run(params string[] commands)
    {
        foreach (string c in commands) host.Run(c);
        Assert.Empty(Engine.errors);
        return this;
    }

    public static T Script<T>(string name) where T : Component { return Host.Named(name).GetComponent<T>(); }
}
