// Test helper: plays a run from the host as a player would, staying in the left lane (the side
// every fork turns to) and jumping the obstacles ahead in it.
using UnityEngine;

public static class Runner
{
    public static PlayerController Player() { return GameObject.Find("Player").GetComponent<PlayerController>(); }

    /// <summary>The nearest active obstacle ahead in the runner's lane, or null.</summary>
    static GameObject ObstacleAhead(PlayerController player, float range)
    {
        Vector3 p = player.transform.position;
        GameObject nearest = null;
        float best = range;
        foreach (TypeScriptProbe probe in TypeScriptProbe.Obstacles())
        {
            Vector3 o = probe.position;
            float ahead = o.z - p.z;
            if (ahead > 0.5f && ahead < best && Mathf.Abs(o.x - p.x) < 1.6f) { best = ahead; nearest = probe.gameObject; }
        }
        return nearest;
    }

    /// <summary>Runs for the given seconds of frames, keeping left and jumping obstacles; stops early on a crash.</summary>
    public static void Play(Host host, float seconds)
    {
        PlayerController player = Player();
        int frames = (int)(seconds * 60f);
        int start = Engine.frameCount;
        while (Engine.frameCount - start < frames && (player.isPlaying || player.tutorialPause))
        {
            if (!player.disableInput && player.positionSelector != 0) host.Execute("key LeftArrow");
            else if (!player.disableInput && player.transform.position.y <= 1.3f && !player.playerFlying && ObstacleAhead(player, 9.5f) != null) host.Execute("key UpArrow");
            else Engine.RunFrame();
        }
    }
}

/// <summary>Where the active obstacles (TypeScript 200 and up) of the scene stand.</summary>
public struct TypeScriptProbe
{
    public GameObject gameObject;
    public Vector3 position;

    public static System.Collections.Generic.List<TypeScriptProbe> Obstacles()
    {
        var list = new System.Collections.Generic.List<TypeScriptProbe>();
        foreach (GameObject root in Engine.RootObjects()) Collect(root.transform, list);
        return list;
    }

    static void Collect(Transform t, System.Collections.Generic.List<TypeScriptProbe> list)
    {
        if (!t.gameObject.activeSelf) return;
        TypeScript type = t.gameObject.GetComponent<TypeScript>();
        if (type != null && type.type >= 200) list.Add(new TypeScriptProbe { gameObject = t.gameObject, position = t.position });
        for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), list);
    }
}
