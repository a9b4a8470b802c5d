// Test helper: a fresh player (new save folder, engine reset, the host's scenes registered).
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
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
        UnityEngine.Random.InitState(7);
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        // A new launch starts the game's statics afresh too.
        foreach (string name in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(Purchaser).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        RateUsController.later = false;
        RateUsController.instance = null;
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

    /// <summary>Scene 1 on a fresh save past the comic, with GamePref.dat as <paramref name="edit"/> leaves it and the
    /// missions given, the tutorial done unless asked for, after <paramref name="setup"/> and a second of frames.</summary>
    public static Host Menu(Action<GamePref> edit = null, MissionPlayerPref missions = null, Action setup = null, bool tutorial = false)
    {
        FreshSave();
        PlayerPrefs.SetInt("ShowComic", 1);
        if (!tutorial) PlayerPrefs.SetInt("TutorialIsActive", 1);
        if (missions != null) File.WriteAllText(Path.Combine(Application.persistentDataPath, "Missions.dat"), JsonUtility.ToJson(missions));
        if (edit != null)
        {
            GamePref pref = new GamePref();
            pref.InitializeBoostDurations();
            edit(pref);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "GamePref.dat"), JsonUtility.ToJson(pref));
        }
        Host host = Start(1);
        setup?.Invoke();
        Engine.RunSeconds(1f);
        return host;
    }

    /// <summary>Quits the player, so the scripts save, and starts scene 1 again.</summary>
    public static Host Restart()
    {
        Engine.Quit();
        Host host = Start(1);
        Engine.RunSeconds(1f);
        return host;
    }

    public static GameControllerScript Game() { return GameObject.Find("InGameSystemScripts").GetComponent<GameControllerScript>(); }

    public static MissionManager Missions() { return GameObject.Find("MissionManager").GetComponent<MissionManager>(); }

    public static string Text(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

    public static string Log(string folder)
    {
        Debug.Log("");
        return File.ReadAllText(Path.Combine(folder, "Player.log"));
    }
}
