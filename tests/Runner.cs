// Test helper: starts runs in scene 1 and plays them from the host as a player would, keeping to
// one side lane (every fork turns to either side) and jumping the obstacles ahead in it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Runner
{
    public static readonly float[] LaneX = { -2.5f, 0f, 2.5f };

    public static PlayerController Player() { return GameObject.Find("Player").GetComponent<PlayerController>(); }

    public static PathManager Paths() { return GameObject.Find("PathManager").GetComponent<PathManager>(); }

    /// <summary>Scene 1 past the tutorial (unless <paramref name="tutorial"/>), Play clicked and the camera swung in; with
    /// no obstacles the pools are emptied before the pieces first fill them, no boosts are laid and the runner moves to
    /// the left lane.</summary>
    public static Host Start(Action<GamePref> edit = null, MissionPlayerPref missions = null, bool obstacles = true, bool tutorial = false, Action setup = null)
    {
        Host host = global::Play.Menu(edit, missions, () =>
        {
            if (!obstacles)
            {
                BoostManager boosts = GameObject.Find("BoostManager").GetComponent<BoostManager>();
                boosts.minProp = boosts.maxProp = 1000;
            }
            if (!obstacles)
                foreach (string pool in new[] { "E1", "E2", "E3", "E4" })
                    for (int place = 0; place < 3; place++)
                    {
                        Transform holder = GameObject.Find(pool).transform.GetChild(place);
                        while (holder.childCount > 0) UnityEngine.Object.DestroyImmediate(holder.GetChild(0).gameObject);
                    }
            setup?.Invoke();
        }, tutorial);
        host.Click("playButton");
        Engine.RunSeconds(1f);
        if (!obstacles) host.Execute("key LeftArrow");
        Engine.RunSeconds(0.3f);
        return host;
    }

    static IEnumerable<Transform> Active(Transform t)
    {
        if (!t.gameObject.activeSelf) yield break;
        yield return t;
        for (int i = 0; i < t.childCount; i++)
            foreach (Transform inner in Active(t.GetChild(i))) yield return inner;
    }

    /// <summary>The nearest active obstacle between <paramref name="from"/> and range ahead at the lane's x, or null.</summary>
    static GameObject ObstacleAhead(PlayerController player, float range, float x, float from = 0.5f)
    {
        Vector3 p = player.transform.position;
        p.x = x;
        GameObject nearest = null;
        foreach (GameObject root in Engine.RootObjects())
            foreach (Transform t in Active(root.transform))
            {
                TypeScript type = t.GetComponent<TypeScript>();
                float ahead = t.position.z - p.z;
                if (type != null && type.type >= 200 && ahead > from && ahead < range && Mathf.Abs(t.position.x - p.x) < 1.6f)
                {
                    range = ahead;
                    nearest = t.gameObject;
                }
            }
        return nearest;
    }

    /// <summary>Plays for the given seconds in the given side lane, jumping obstacles; stops early when the run stops.</summary>
    public static void Play(Host host, float seconds, int lane = 0, Func<bool> until = null)
    {
        PlayerController player = Player();
        int end = Engine.frameCount + (int)(seconds * 60f);
        while (Engine.frameCount < end && player.isPlaying && (until == null || !until()))
        {
            int next = player.positionSelector + (player.positionSelector < lane ? 1 : -1);
            bool ground = player.transform.position.y <= 1.3f && !player.playerFlying;
            if (!player.disableInput && player.positionSelector != lane && (!ground || ObstacleAhead(player, 8f, LaneX[next], -1.5f) == null)) host.Execute(player.positionSelector < lane ? "key RightArrow" : "key LeftArrow");
            else if (!player.disableInput && ground && ObstacleAhead(player, 9.5f, player.transform.position.x) != null) host.Execute("key UpArrow");
            else Engine.RunFrame();
        }
    }

    /// <summary>Runs into an obstacle once the runner is no longer invisible, then lets the camera slow down.</summary>
    public static void Crash(Host host)
    {
        PlayerController player = Player();
        for (int frame = 0; frame < 600 && player.gotInvisibility; frame++) Engine.RunFrame();
        Ahead(Make(201), 4f, player.positionSelector);
        for (int frame = 0; frame < 120 && player.isPlaying; frame++) Engine.RunFrame();
        Engine.RunSeconds(0.5f);
    }

    /// <summary>Puts a pooled thing on the track <paramref name="ahead"/> in front of the runner, in a lane.</summary>
    public static GameObject Ahead(GameObject thing, float ahead, int lane)
    {
        thing.transform.SetParent(null);
        thing.SetActive(true);
        thing.transform.position = new Vector3(LaneX[lane], 0f, Player().transform.position.z + ahead);
        return thing;
    }

    /// <summary>An idle pickup of the given type from the Boosts pool.</summary>
    public static GameObject Pickup(int type)
    {
        Transform boosts = GameObject.Find("PoolManager").GetComponent<PoolManager>().Boosts.transform;
        for (int i = 0; i < boosts.childCount; i++)
            if (boosts.GetChild(i).GetComponent<TypeScript>().type == type && !boosts.GetChild(i).gameObject.activeSelf) return boosts.GetChild(i).gameObject;
        return null;
    }

    /// <summary>A fresh obstacle like the pools' (type 201, a trigger box), or a coin (type 100 on the coin layer).</summary>
    public static GameObject Make(int type)
    {
        GameObject thing = new GameObject(type == 100 ? "Coin" : "Obstacle");
        thing.AddComponent<TypeScript>().type = type;
        BoxCollider box = thing.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0f, 0.75f, 0f);
        box.size = type == 100 ? Vector3.one : new Vector3(2f, 1.5f, 1f);
        if (type == 100)
        {
            thing.layer = Scenes.CoinLayer;
            thing.AddComponent<CoinScript>();
        }
        return thing;
    }
}
