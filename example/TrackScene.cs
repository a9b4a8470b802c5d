// Scene 1, the run side: the player and what it uses, the sounds, the camera's cleaner, the HUD
// texts and boost icons, the track pieces of the three places with their pools, the tutorial
// piece, the high-score sign and the scenery. Blank boxes for art; lanes at x = -2.5, 0, 2.5.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The layer of the coins, which PlayerController.coinMask names.</summary>
    public const int CoinLayer = 8;
    /// <summary>
    /// Normal and lane-switch pieces are this long, so their end trigger (see Piece) spans z 29 to
    /// 30 and the lane-reset gate sits at z 27.
    /// </summary>
    const float PieceLength = 30f;
    /// <summary>
    /// The distance from the end of a junction's lead-in to its fork centre: with no lead-in the
    /// fork centre is at z 7.5 and the piece is 12.5 long, and with a lead-in of 20 the centre is
    /// at 27.5 and the piece is 32.5 long.
    /// </summary>
    const float JunctionCenter = 7.5f;
    /// <summary>
    /// Index 0 is the left lane, 1 the middle and 2 the right; the same index picks obstacle spots,
    /// boost spots, the runner's lane markers and the turn points.
    /// </summary>
    static readonly float[] laneX = { -2.5f, 0f, 2.5f };

    /// <summary>
    /// With a null parent the object stays at the scene root, so the local position is also its
    /// world position. The position is set after SetParent, so it ends up relative to the parent
    /// whatever SetParent kept.
    /// </summary>
    static GameObject Thing(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Centre and size are in the object's local axes, so the box moves and turns with it.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A trigger across the three lanes, tall enough for a flying runner, at z along its parent.</summary>
    static GameObject Gate(string name, Transform parent, float z)
    {
        // The box is 8 wide, so x runs from -4 to 4 and covers all three lanes at ±2.5 with 1.5 to
        // spare. It is centred at y 10 with a height of 20, so it spans y 0 to 20, and it is 0.5
        // deep along z.
        GameObject gate = Thing(name, parent, new Vector3(0f, 0f, z));
        Box(gate, new Vector3(0f, 10f, 0f), new Vector3(8f, 20f, 0.5f), true);
        return gate;
    }

    /// <summary>
    /// Type numbers used in this file: 10 normal, 11 lane-switch, 12 turn, -10 transition and
    /// tutorial, 100 coin, 101–103/105/106 boosts, 104 letter, 110 black box, 200–203 obstacles.
    /// </summary>
    static void Typed(GameObject go, int type) { go.AddComponent<TypeScript>().type = type; }

    /// <summary>
    /// The bar's name comes from the icon's name, so "magnetBoostImage" gives "magnetBoostBar". The
    /// bar is made a child of the icon and given y - 60, so deactivating the icon also hides its
    /// bar.
    /// </summary>
    static Image Icon(string name, Transform parent, float x, float y, out GameObject bar)
    {
        Image icon = Picture(name, parent, x, y);
        bar = Picture(name.Replace("Image", "Bar"), icon.transform, x, y - 60f).gameObject;
        icon.gameObject.SetActive(false);
        return icon;
    }

    /// <summary>
    /// Each spot gets a renderer, a trigger sphere and a Spawner, and every Spawner shares the one
    /// pool passed in.
    /// </summary>
    static Spawner MakeSpawner(string name, Transform parent, Vector3 localPosition, PoolManager pool)
    {
        GameObject go = Thing(name, parent, localPosition);
        go.AddComponent<MeshRenderer>();
        go.AddComponent<SphereCollider>().isTrigger = true;
        Spawner spawner = go.AddComponent<Spawner>();
        spawner.poolManager = pool;
        return spawner;
    }

    /// <summary>A track piece: InnerPath (child 0) with inner sets (obstacle rows at child 0, boost
    /// holder at child 2), its end and start points, and a thin trigger at its end for the cleaner.</summary>
    static GameObject Piece(string name, int type, float length, PoolManager pool, int sets, int rows)
    {
        // The piece is created at the scene root. Its end trigger is 12 wide, 2 tall and 1 deep,
        // centred at length - 0.5, so it occupies z from length - 1 to length.
        GameObject piece = Thing(name, null, Vector3.zero);
        Typed(piece, type);
        Box(piece, new Vector3(0f, 1f, length - 0.5f), new Vector3(12f, 2f, 1f), true);
        BasePathScript path = piece.AddComponent<BasePathScript>();
        GameObject inner = Thing("InnerPath", piece.transform, Vector3.zero);
        path.basePathEndPoint = Thing("End", piece.transform, new Vector3(0f, 0f, length)).transform;
        path.obstaclePathStartPoint = Thing("Start", piece.transform, Vector3.zero).transform;
        // Creation order sets the child indices: Obstacles becomes child 0, Decor child 1 and
        // Boosts child 2 of each set, so reordering these calls breaks the indices the summary
        // promises.
        for (int s = 0; s < sets; s++)
        {
            Transform set = Thing("Set" + s, inner.transform, Vector3.zero).transform;
            Transform obstacles = Thing("Obstacles", set, Vector3.zero).transform;
            for (int r = 0; r < rows; r++)
            {
                // Rows sit at z 15 + 10r, so the two rows of a normal piece are at 15 and 25, both
                // before the end trigger at 29.
                GameObject row = Thing("Row" + r, obstacles, new Vector3(0f, 0f, 15f + 10f * r));
                ObstacleManager manager = row.AddComponent<ObstacleManager>();
                manager.rank = 1;
                manager.createWithStart = true;
                // There is one spot per lane, stored in lane order at the x from laneX.
                manager.thisObstacles = new Transform[3];
                for (int lane = 0; lane < 3; lane++)
                    manager.thisObstacles[lane] = MakeSpawner("Spot" + lane, row.transform, new Vector3(laneX[lane], 0f, 0f), pool).transform;
            }
            // An empty Decor object is kept here only so that Boosts lands at child index 2.
            Thing("Decor", set, Vector3.zero);
            Transform boosts = Thing("Boosts", set, Vector3.zero).transform;
            // Boost spots are at the left lane at z 6, the right lane at z 6 and the left lane at
            // z 18.
            MakeSpawner("BoostSpot0", boosts, new Vector3(laneX[0], 0f, 6f), pool);
            MakeSpawner("BoostSpot1", boosts, new Vector3(laneX[2], 0f, 6f), pool);
            MakeSpawner("BoostSpot2", boosts, new Vector3(laneX[0], 0f, 18f), pool);
        }
        // Pieces start inactive, so they stay hidden until the game takes them from their holders.
        piece.SetActive(false);
        return piece;
    }

    /// <summary>A junction: the track forks left and right at JunctionCenter; the fork trigger lies two levels down.</summary>
    static GameObject Junction(string name, int type, float leadIn, PoolManager pool, PathManager paths, GameObject player, bool left, bool right)
    {
        float center = leadIn + JunctionCenter;
        // One set with no rows gives the junction an empty Obstacles holder but still three boost
        // spots.
        GameObject piece = Piece(name, type, center + 5f, pool, 1, 0);
        SplitTrackScript split = piece.AddComponent<SplitTrackScript>();
        // The back point is at the piece origin. The side points are 5 to the left and right at
        // the fork centre; with no lead-in they are at (-5, 0, 7.5) and (5, 0, 7.5).
        split.backMiddlePoint = Thing("BackMiddlePoint", piece.transform, Vector3.zero).transform;
        split.leftMiddlePoint = Thing("LeftMiddlePoint", piece.transform, new Vector3(-5f, 0f, center)).transform;
        split.rightMiddlePoint = Thing("RightMiddlePoint", piece.transform, new Vector3(5f, 0f, center)).transform;
        GameObject holder = Thing("Fork", piece.transform, Vector3.zero);
        // The gate is placed 2.5 before the fork centre, for example at z 5 when there is no
        // lead-in.
        GameObject fork = Gate("ForkTrigger", holder.transform, center - 2.5f);
        TurningPathTriggerScript trigger = fork.AddComponent<TurningPathTriggerScript>();
        trigger.sts = split;
        trigger.splitTrack = piece;
        trigger.player = player;
        trigger.pathManager = paths;
        // The split and the trigger each hold a reference to the other, so both links must be set
        // here.
        split.ss = trigger;
        // Turn points sit where the side lanes meet the fork, so that after a quarter turn the
        // branch's middle lane runs along x = 0.
        if (left) trigger.leftTurnPoint = Thing("LeftTurnPoint", piece.transform, new Vector3(laneX[0], 0f, center + laneX[0])).transform;
        // The left point is at z = centre + (-2.5) and the right at centre - 2.5, so both land at
        // the fork gate's z. With centre 7.5 they are (-2.5, 0, 5) and (2.5, 0, 5). Passing false
        // leaves that turn point unset.
        if (right) trigger.rightTurnPoint = Thing("RightTurnPoint", piece.transform, new Vector3(laneX[2], 0f, center - laneX[2])).transform;
        return piece;
    }

    static GameObject Obstacle(string name, int type, Transform parent)
    {
        GameObject obstacle = Thing(name, parent, Vector3.zero);
        Typed(obstacle, type);
        // The box is 2 wide, nearly a lane, and 1.5 tall, spanning y 0 to 1.5, and it is a
        // trigger, not a solid collider.
        Box(obstacle, new Vector3(0f, 0.75f, 0f), new Vector3(2f, 1.5f, 1f), true);
        Transform coins = Thing("Coins", obstacle.transform, Vector3.zero).transform;
        for (int i = 0; i < 3; i++)
        {
            // Three coins sit at z -8, -6 and -4, a short line on the piece-start side of the
            // obstacle, at height 1.
            GameObject coin = Thing("Coin", coins, new Vector3(0f, 1f, -8f + 2f * i));
            // The runner's coinMask is 1 << 8 = 256, so only objects on this layer match it.
            coin.layer = CoinLayer;
            Typed(coin, 100);
            coin.AddComponent<SphereCollider>().isTrigger = true;
            coin.AddComponent<CoinScript>();
        }
        // Obstacles start inactive in their pool holder, together with their coins.
        obstacle.SetActive(false);
        return obstacle;
    }

    /// <summary>
    /// Unlike Obstacle, this leaves the pickup active; callers deactivate it when it belongs in a
    /// pool.
    /// </summary>
    static GameObject Pickup(string name, int type, Transform parent)
    {
        GameObject pickup = Thing(name, parent, Vector3.zero);
        Typed(pickup, type);
        Box(pickup, new Vector3(0f, 1f, 0f), new Vector3(1.5f, 2f, 1.5f), true);
        return pickup;
    }

    /// <summary>
    /// The scene must already contain objects named "Player" and "Main Camera" with the components
    /// fetched below. GameObject.Find returns null otherwise, and the next GetComponent call then
    /// throws.
    /// </summary>
    static void BuildRun(GameControllerScript game, UIManager ui, MissionManager missions, LetterSystem letters, MusicManager music, SoundManager sound)
    {
        GameObject player = GameObject.Find("Player");
        PlayerController runner = player.GetComponent<PlayerController>();
        CameraSmoothFollow follow = GameObject.Find("Main Camera").GetComponent<CameraSmoothFollow>();
        // The runner starts 0.1 above the track at the origin, where the first piece begins.
        player.transform.position = new Vector3(0f, 0.1f, 0f);
        // Stands for the ground's friction: the runner comes to rest when nothing drives it.
        player.GetComponent<Rigidbody>().drag = 5f;
        CapsuleCollider capsule = player.GetComponent<CapsuleCollider>();
        // The capsule is centred at 1.1 with half-height 1.04, so it spans local y 0.06 to 2.14.
        capsule.center = new Vector3(0f, 1.1f, 0f);
        capsule.height = 2.08f;
        PathDrawSystem drawing = player.AddComponent<PathDrawSystem>();
        drawing.cameraScript = follow;
        drawing.trailRendererPrefab = Engine.CreateAsset("trailRenderer");
        drawing.trailRendererPosition = Thing("trailRendererPosition", player.transform, new Vector3(0f, 0.2f, 0f));
        drawing.drawTime = 4f;
        // The top-down view point is 20 above and 6 ahead of the runner. A 90-degree pitch about x
        // points it straight down.
        follow.topDownPos = Thing("topDownPos", player.transform, new Vector3(0f, 20f, 6f)).transform;
        follow.topDownPos.localEulerAngles = new Vector3(90f, 0f, 0f);
        // The click switches the camera first and then starts drawing, the same order the button
        // always uses.
        game.topDownButton = Clickable("topDownButton", ui.powersPanel.transform, 980f, 550f, () => { follow.ChangeToTopDown(); drawing.StartDrawing(); }).gameObject;
        runner.animationScript = player.AddComponent<AnimationManager>();
        runner.drawingSystem = player.GetComponent<PathDrawSystem>();
        follow.drawingSystem = runner.drawingSystem;

        // Body and the model root are separate, so allChildObjects covers everything under Model
        // but not wings or effects.
        GameObject model = Thing("Model", player.transform, Vector3.zero);
        Thing("Body", model.transform, Vector3.zero).AddComponent<MeshRenderer>();
        runner.allChildObjects = model.transform;
        runner.originalMat = new Material { name = "Original" };
        runner.invisibleMat = new Material { name = "Invisible" };
        runner.wingsMat = new Material { name = "Wings" };
        runner.wings = Thing("wings", player.transform, Vector3.zero);
        // Both material slots use the one wings material, so changing runner.wingsMat affects
        // both.
        runner.wings.AddComponent<MeshRenderer>().materials = new[] { runner.wingsMat, runner.wingsMat };
        runner.wings.SetActive(false);
        runner.shadowEffect = Thing("shadowEffect", player.transform, Vector3.zero).AddComponent<MeshRenderer>();
        runner.shieldEffect = Thing("shieldEffect", player.transform, Vector3.zero);
        runner.shieldEffect.SetActive(false);
        runner.particleEffect = Thing("particleEffect", player.transform, Vector3.zero);
        runner.shieldCrashEffect = Thing("shieldCrashEffect", player.transform, Vector3.zero);
        // The trigger rides 8 ahead of the runner, starts inactive and is handed to the game
        // controller, which alone holds it besides the runner's own children.
        GameObject headstartTrigger = Thing("headStartTrigger", player.transform, new Vector3(0f, 0f, 8f));
        Box(headstartTrigger, new Vector3(0f, 1f, 0f), new Vector3(1f, 2f, 1f), true);
        headstartTrigger.AddComponent<AutoDirectionHeadstartTrigger>().playerScript = runner;
        headstartTrigger.SetActive(false);
        game.headStartTrigger = headstartTrigger;

        // Lane markers live under a root object, not under the player, so they stay fixed while
        // the runner moves.
        Transform lanes = Thing("Lanes", null, Vector3.zero).transform;
        // Indices 0 to 2 are the lanes at x -2.5, 0 and 2.5; index 3 is the fly height, 6 above
        // the middle lane.
        runner.positionsArray = new GameObject[4];
        for (int i = 0; i < 3; i++) runner.positionsArray[i] = Thing("Lane" + i, lanes, new Vector3(laneX[i], 0f, 0f));
        runner.positionsArray[3] = Thing("FlyHeight", lanes, new Vector3(0f, 6f, 0f));

        runner.soundManager = sound;
        // FlySound is a root object of its own; only its LocalSoundManager ties it to the shared
        // SoundManager's toggle.
        GameObject flySound = new GameObject("FlySound");
        flySound.AddComponent<AudioSource>().clip = new AudioClip { name = "Wings" };
        flySound.AddComponent<LocalSoundManager>().soundManager = sound;
        GameObject otherSounds = new GameObject("OtherSounds");
        otherSounds.AddComponent<AudioSource>();
        OtherSounds others = otherSounds.AddComponent<OtherSounds>();
        others.soundManager = sound;
        others.sounds = new[] { new AudioClip { name = "Fly" }, new AudioClip { name = "Land" }, new AudioClip { name = "Jump" }, new AudioClip { name = "Crash" } };
        runner.otherSoundManager = others;
        sound.sounds = new[] { new AudioClip { name = "Swipe" }, new AudioClip { name = "Click" }, new AudioClip { name = "Coin" }, new AudioClip { name = "Hit" } };

        runner.gameControllerScript = game;
        runner.cameraScript = follow;
        runner.missionManager = missions;
        runner.coinMask = 1 << CoinLayer;
        runner.displacementThreshold = 100;
        runner.minTimeScale = 0.5f;
        runner.timeScaleChange = 0.02f;
        Transform hud = ui.boostPositions.transform;
        // Each label is positioned at its background panel's own x and y.
        runner.highScoreText = Label("highScoreText", ui.scoreBGPanel.transform, ui.scoreBGPanel.transform.position.x, ui.scoreBGPanel.transform.position.y);
        runner.kmText = Label("kmText", ui.distanceBGPanel.transform, ui.distanceBGPanel.transform.position.x, ui.distanceBGPanel.transform.position.y);
        runner.coinText = Label("coinText", ui.coinBGPanel.transform, ui.coinBGPanel.transform.position.x, ui.coinBGPanel.transform.position.y);
        // Icons are stacked 150 apart at y 1500, 1350, 1200, 1050 and 900, and each bar is given a
        // y 60 below its icon.
        runner.magnetBoostImage = Icon("magnetBoostImage", hud, 100f, 1500f, out runner.magnetBoostBar).gameObject;
        runner.x2BoostImage = Icon("x2BoostImage", hud, 100f, 1350f, out runner.x2BoostBar).gameObject;
        runner.invisBoostImage = Icon("invisBoostImage", hud, 100f, 1200f, out runner.invisBoostBar).gameObject;
        runner.shieldBoostImage = Icon("shieldBoostImage", hud, 100f, 1050f, out runner.shieldBoostBar).gameObject;
        runner.headStartBoostImage = Icon("headStartBoostImage", hud, 100f, 900f, out runner.headStartBoostBar).gameObject;
        GameObject title = Picture("titleObject", canvas, 540f, 1300f).gameObject;
        title.AddComponent<Animator>();
        title.SetActive(false);
        runner.titleObject = title;
        GameObject tutorial = UI("tutorialObject", canvas, 540f, 700f);
        tutorial.AddComponent<Animator>();
        // The prompt starts hidden inside a tutorial object that stays active.
        Picture("tutorialPrompt", tutorial.transform, 540f, 700f).gameObject.SetActive(false);
        runner.tutorialObject = tutorial;

        // The camera looks down 30 degrees from 5 above and 3 behind the runner: this box, in its
        // axes, lies flat on the track about 10 behind the runner.
        GameObject cleaner = Thing("ObjectCleaner", follow.transform, Vector3.zero);
        // The box is 60 wide and 0.5 deep, much wider than a piece's 12-wide end trigger. Because
        // it rides with the camera, each passed piece's end trigger sweeps through it.
        Box(cleaner, new Vector3(0f, -8.55f, -6.61f), new Vector3(60f, 4f, 0.5f), true);
        ObjectCleaner clean = cleaner.AddComponent<ObjectCleaner>();

        // Only BuildTrack receives the cleaner, and BuildScenery gets only the camera's transform.
        BuildTrack(game, ui, runner, letters, clean);
        BuildScenery(follow.transform);
    }

    static void BuildTrack(GameControllerScript game, UIManager ui, PlayerController runner, LetterSystem letters, ObjectCleaner clean)
    {
        GameObject player = runner.gameObject;
        // All four managers are new root objects and are wired to each other below; pool and paths
        // hold references to one another.
        PathManager paths = new GameObject("PathManager").AddComponent<PathManager>();
        PoolManager pool = new GameObject("PoolManager").AddComponent<PoolManager>();
        BoostManager boosts = new GameObject("BoostManager").AddComponent<BoostManager>();
        DifficultyManager difficulty = new GameObject("DifficultyManager").AddComponent<DifficultyManager>();
        runner.pathManager = paths;
        clean.poolManager = pool;
        clean.pathManager = paths;
        clean.difficultyManager = difficulty;
        boosts.gameController = game;
        boosts.minProp = 1;
        boosts.maxProp = 3;
        pool.pathManager = paths;
        pool.letterSystem = letters;
        pool.boostManager = boosts;
        paths.poolManager = pool;
        paths.difficultyManager = difficulty;
        paths.player = player;
        paths.placeChangeThreshold = 2;
        paths.endPoint = Thing("EndPoint", null, new Vector3(0f, 0f, 10f)).transform;

        // There are four pools, each with a Place0–Place2 holder for every place and six obstacles
        // per holder. That gives 72 obstacles and 216 coins. Pool index 3 gets type 200, and
        // indices 0 to 2 get 201 to 203.
        GameObject[] obstaclePools = new GameObject[4];
        for (int e = 0; e < 4; e++)
        {
            obstaclePools[e] = Thing("E" + (e + 1), pool.transform, Vector3.zero);
            for (int place = 0; place < 3; place++)
            {
                Transform holder = Thing("Place" + place, obstaclePools[e].transform, Vector3.zero).transform;
                for (int i = 0; i < 6; i++) Obstacle("Obstacle", e == 3 ? 200 : 201 + e, holder);
            }
        }
        pool.E1 = obstaclePools[0];
        pool.E2 = obstaclePools[1];
        pool.E3 = obstaclePools[2];
        pool.E4 = obstaclePools[3];
        pool.Boosts = Thing("Boosts", pool.transform, Vector3.zero);
        string[] boostNames = { "Magnet", "CoinDoubler", "Invisibility", "Shield", "Fly" };
        int[] boostTypes = { 101, 102, 103, 105, 106 };
        // Four copies of five boost kinds make 20 inactive pickups in one shared Boosts holder.
        for (int copy = 0; copy < 4; copy++)
            for (int i = 0; i < boostTypes.Length; i++) Pickup(boostNames[i], boostTypes[i], pool.Boosts.transform).SetActive(false);
        Transform alphabet = Thing("Alphabet", pool.transform, Vector3.zero).transform;
        // Slot i holds the letter 'A' + i; for example, i = 2 gives "LetterC".
        pool.alphabet = new GameObject[26];
        for (int i = 0; i < 26; i++)
        {
            GameObject letter = Thing("Letter" + (char)('A' + i), alphabet, Vector3.zero);
            Typed(letter, 104);
            // The 7-tall box is centred at the letter's origin, so it spans y -3.5 to 3.5.
            Box(letter, Vector3.zero, new Vector3(1.5f, 7f, 1.5f), true);
            LetterScript script = letter.AddComponent<LetterScript>();
            script.letterSystemScript = letters;
            // Each effect is a sibling under Alphabet rather than a child of its letter, so
            // deactivating the letter does not change the effect's active state.
            script.letterEffect = Thing("letterEffect", alphabet, Vector3.zero);
            letter.SetActive(false);
            pool.alphabet[i] = letter;
        }

        paths.normalPaths = Thing("NormalPaths", null, Vector3.zero);
        paths.laneSwitchPaths = Thing("LaneSwitchPaths", null, Vector3.zero);
        paths.turningPaths = Thing("TurningPaths", null, Vector3.zero);
        string[] places = { "Ghetto", "Downtown", "Hilltown" };
        // Each tree gets one child per place in the order of places, so child index equals place
        // index, as with the obstacle pools' Place holders.
        for (int place = 0; place < 3; place++)
        {
            Transform normal = Thing(places[place], paths.normalPaths.transform, Vector3.zero).transform;
            Transform laneSwitch = Thing(places[place], paths.laneSwitchPaths.transform, Vector3.zero).transform;
            Transform turning = Thing(places[place], paths.turningPaths.transform, Vector3.zero).transform;
            // Each place gets 8 normal pieces (two sets of two rows) and 8 lane-switch pieces (one
            // set with a single row at z 15).
            for (int i = 0; i < 8; i++)
            {
                Piece(places[place] + "Normal" + i, 10, PieceLength, pool, 2, 2).transform.SetParent(normal);
                GameObject switching = Piece(places[place] + "LaneSwitch" + i, 11, PieceLength, pool, 1, 1);
                // On a lane-switch piece, the disable gate at z 3 and the reset gate at z 27
                // bracket its row at z 15, and both come before the end trigger at z 29.
                GameObject narrow = Gate("LaneDisable", switching.transform, 3f);
                LaneDisableScript disable = narrow.AddComponent<LaneDisableScript>();
                disable.minPos = 0;
                disable.maxPos = 2;
                disable.playerScript = runner;
                GameObject reset = Gate("LaneReset", switching.transform, PieceLength - 3f);
                reset.AddComponent<LaneResetScript>().playerScript = runner;
                switching.transform.SetParent(laneSwitch);
            }
            for (int i = 0; i < 3; i++)
                Junction(places[place] + "Turn" + i, 12, 0f, pool, paths, player, true, true).transform.SetParent(turning);
            // The transition piece runs straight for a while before its fork, so that its triggers
            // stay clear of the runner while the junction before it swings it into place.
            GameObject transition = Junction("TransitionPath-" + (place + 1), -10, 20f, pool, paths, player, true, true);
            // The transition's fork centre is at 27.5 and its gate at 25, so this gate at z 10 and
            // the head-start gate at z 12 both come before the fork.
            GameObject passage = Gate("TransactionTrigger", transition.transform, 10f);
            TransactionTrigger change = passage.AddComponent<TransactionTrigger>();
            change.gameController = game;
            change.player = player;
            change.pathManager = paths;
            GameObject disabler = Gate("HeadstartDisabler", transition.transform, 12f);
            HeadstartDisabler stop = disabler.AddComponent<HeadstartDisabler>();
            stop.gameController = game;
            stop.player = player;
            stop.pathManager = paths;
            stop.uiManager = ui;
            paths.transactionPaths.Add(transition);
        }
        // The child chain runs through normalPaths to Ghetto, then GhettoNormal0, then InnerPath
        // and finally Set0. The black box therefore sits in the first Ghetto normal piece, at the
        // left lane at z 24, and this depends on the creation order above.
        GameObject blackBox = Pickup("BlackBox", 110, paths.normalPaths.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0));
        blackBox.transform.localPosition = new Vector3(laneX[0], 0f, 24f);
        pool.BlackBox = blackBox;

        // The tutorial piece is 80 long with one set and no rows, so it carries boost spots but no
        // obstacle rows.
        GameObject tutorialPart = Piece("TutorialPath", -10, 80f, pool, 1, 0);
        // Steps 1 to 4 sit at z 15, 30, 45 and 60, in the middle, right, middle and middle lanes.
        float[] stepX = { laneX[1], laneX[2], laneX[1], laneX[1] };
        for (int i = 0; i < 4; i++)
            Thing("TutorialTrigger" + (i + 1), tutorialPart.transform, new Vector3(stepX[i], 1f, 15f + 15f * i)).AddComponent<TutorialTrigger>().triggerIndex = i + 1;
        paths.tutorialPart = tutorialPart;

        difficulty.normalDifficultyPaths = Thing("NormalDifficultyPaths", difficulty.transform, Vector3.zero);
        difficulty.laneSwitchDifficultyPaths = Thing("LaneSwitchDifficultyPaths", difficulty.transform, Vector3.zero);
        // Three tiers, each with three empty named paths, are built in both trees, giving nine per
        // tree.
        for (int tier = 0; tier < 3; tier++)
        {
            Transform normal = Thing("Tier" + tier, difficulty.normalDifficultyPaths.transform, Vector3.zero).transform;
            Transform switching = Thing("Tier" + tier, difficulty.laneSwitchDifficultyPaths.transform, Vector3.zero).transform;
            for (int i = 0; i < 3; i++)
            {
                Thing("NormalTier" + tier + "Path" + i, normal, Vector3.zero);
                Thing("LaneSwitchTier" + tier + "Path" + i, switching, Vector3.zero);
            }
        }
    }

    static void BuildScenery(Transform camera)
    {
        HighScoreTable table = new GameObject("HighScoreTable").AddComponent<HighScoreTable>();
        table.transform.position = new Vector3(6f, 3f, 40f);
        // Both signs sit at the table's origin, one per language, each with a text 1 above its
        // board.
        foreach (string language in new[] { "TR", "EN" })
        {
            GameObject sign = Thing("sign" + language, table.transform, Vector3.zero);
            Thing("board", sign.transform, Vector3.zero);
            Thing("highScoreText" + language, sign.transform, new Vector3(0f, 1f, 0f)).AddComponent<TextMesh>();
            if (language == "TR") table.textTR = sign; else table.textEN = sign;
        }
        GameObject water = Thing("Water", null, new Vector3(-20f, -1f, 100f));
        water.AddComponent<MeshRenderer>();
        water.AddComponent<RiverOffset>().target = new Vector2(0f, 0.1f);
        Thing("SpinningProp", null, new Vector3(8f, 2f, 30f)).AddComponent<XAxisSpinner>();
        // The skyline starts 200 ahead along z, which matches the distance given to the follower.
        CameraFollower follower = Thing("Skyline", null, new Vector3(0f, 20f, 200f)).AddComponent<CameraFollower>();
        follower.distance = 200;
        follower.mainCamera = camera;
        GameObject curve = Thing("CoinCurve", null, new Vector3(8f, 1f, 20f));
        // The first point equals the object's position. Each segment is sqrt(3² + 10²) ≈ 10.44
        // long, so GetDistance gives about 20.88. A distance of 15 lands 4.56 into the second
        // segment, about 0.44 of the way from (8, 4, 30) to (8, 1, 40).
        curve.AddComponent<BansheeGz.BGSpline.Components.BGCcMath>().points = new List<Vector3> { new Vector3(8f, 1f, 20f), new Vector3(8f, 4f, 30f), new Vector3(8f, 1f, 40f) };
        curveScript coins = curve.AddComponent<curveScript>();
        coins.parent = Thing("CurveCoins", curve.transform, Vector3.zero);
        coins.coin = Engine.CreateAsset("curveCoin");
        coins.count = 5;
        // The fade object stands 5 up and 10 along z, ahead of the runner's start point.
        GameObject fade = Thing("screenFade", null, new Vector3(0f, 5f, 10f));
        fade.AddComponent<SpriteRenderer>();
        fade.AddComponent<FadeInOutScript>();
    }
}
