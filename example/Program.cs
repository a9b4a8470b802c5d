// The host's part of the engine: registers the scene builders, loads scene 0 and turns the typed
// commands of standard input into frames, clicks, keys and touches.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length > 0 && int.TryParse(args[0], out int seed)) UnityEngine.Random.InitState(seed);
        Engine.Reset();
        Scenes.Register();
        Host host = new Host(Console.Out);
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!host.Execute(line)) break;
        host.Stop();
        return 0;
    }
}
