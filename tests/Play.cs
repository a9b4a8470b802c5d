// Test helper: a fresh player (new save folder, engine reset, the host's scenes registered).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>Resets the engine onto a new empty save folder and returns the folder.</summary>
    public static string FreshSave()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
        Engine.Reset();
        Scenes.Register();
        return folder;
    }

    /// <summary>Starts the player at scene <paramref name="index"/> on the save as it stands.</summary>
    public static Host Start(int index)
    {
        Host host = new Host(TextWriter.Null);
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadFirst(index);
        return host;
    }

    public static string Log(string folder)
    {
        Debug.Log("");
        return File.ReadAllText(Path.Combine(folder, "Player.log"));
    }
}
