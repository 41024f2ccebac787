// The game's start: dotnet run --project example -- [--platform Android] [--scene N] [--prefs FILE]
// builds scene N (0, the main menu, by default) and runs the commands read from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        int scene = 0;
        string prefs = "playerprefs.txt";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--platform") platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1], true);
            else if (args[i] == "--scene") scene = int.Parse(args[i + 1]);
            else if (args[i] == "--prefs") prefs = args[i + 1];
        }
        Host host = new Host(platform, prefs, Console.WriteLine);
        host.Start(scene);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try { host.Run(line); }
            catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
        }
    }
}
