/*
 * Plays runs through Runner and Host and checks the player controller, the path manager, pickups,
 * boosts, missions, the letter word and the scene dressing. Runner.Start begins a run and can take
 * a prepared GamePref, a mission list, a tutorial flag, a setup hook, or a switch that turns
 * obstacles off. Runner.Ahead places an object a given distance ahead in a given lane. Runner.Play
 * advances play for up to a number of seconds, can hold a lane, and can stop early once a
 * condition holds. The player starts at x = -2.5, and two right moves take it to 2.5, so each lane
 * step is 2.5 units.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
    /// <summary>
    /// Looks the player up through Runner on every call instead of caching it.
    /// </summary>
    static PlayerController P() { return Runner.Player(); }

    [Fact]
    public void ARunCountsUpKeepsTheTrackComingAndRecyclesPiecesBehind()
    {
        Host host = Runner.Start();
        // A run starts with no watchVideoButton text on screen and with the camera's inception
        // flag off.
        Assert.DoesNotContain("watchVideoButton", Host.ScreenText());
        Assert.False(GameObject.Find("Main Camera").GetComponent<CameraSmoothFollow>().inception);
        // Child 0 of the track is the first path piece, kept so the test can later check how it
        // was recycled.
        GameObject firstPiece = Runner.Paths().track.transform.GetChild(0).gameObject;
        Assert.True(firstPiece.activeSelf);
        Runner.Play(host, 30f);
        Assert.True(P().isPlaying, P().transform.position + " wall " + P().wallCrashed + " sel " + P().positionSelector);
        // After 30 s the score and the distance are both past 1000 and at least one coin has been
        // taken. kmText shows km truncated to an integer, so 1234.7 shows as 1234.
        Assert.True(P().playerScore > 1000 && P().km > 1000 && P().coinCollected > 0);
        Assert.Equal(((int)P().km).ToString(), Play.Text("kmText"));
        Assert.Null(Host.Unclickable("pauseButton"));
        // Past z = 300 the first piece must be inactive but still sit two levels under NormalPaths
        // rather than being destroyed.
        Assert.True(P().transform.position.z > 300f);
        Assert.False(firstPiece.activeSelf);
        Assert.Equal("NormalPaths", firstPiece.transform.parent.parent.name);
    }

    [Fact]
    public void KeysAndSwipesChangeLaneJumpAndSlide()
    {
        Host host = Runner.Start(obstacles: false);
        Assert.Equal(-2.5f, P().transform.position.x, 1);
        host.Execute("key RightArrow");
        host.Execute("key RightArrow");
        Engine.RunSeconds(0.5f);
        Assert.Equal(2.5f, P().transform.position.x, 1);
        host.Execute("key UpArrow");
        Engine.RunSeconds(0.25f);
        // A jump rises past y = 3 within 0.25 s and is back at y = 0.1 about 0.85 s after the key
        // press.
        Assert.True(P().transform.position.y > 3f);
        Engine.RunSeconds(0.6f);
        Assert.Equal(0.1f, P().transform.position.y, 2);
        host.Execute("swipe down");
        // A down swipe shrinks the capsule to 0.97 at once. An up swipe during that slide sets
        // rise and restores the height to 2.08.
        Assert.Equal(0.97f, P().GetComponent<CapsuleCollider>().height);
        host.Execute("swipe left");
        host.Execute("swipe left");
        Engine.RunSeconds(0.5f);
        Assert.Equal(-2.5f, P().transform.position.x, 1);
        host.Execute("swipe up");
        Assert.True(P().rise);
        Assert.Equal(2.08f, P().GetComponent<CapsuleCollider>().height);
        Engine.RunSeconds(0.75f);
        // A down key after the jump sets isCrouch, and none of these moves ends the run.
        host.Execute("key DownArrow");
        Assert.True(P().isCrouch);
        Assert.True(P().isPlaying);
    }

    [Fact]
    public void ANarrowedLaneCrashesIntoTheWall()
    {
        Host host = Runner.Start(obstacles: false);
        // Held in lane 1 for 10 s with no obstacles, the run must end against the wall before z =
        // 150, with avaiableLaneIndex reported as 0.
        Runner.Play(host, 10f, 1);
        Assert.False(P().isPlaying);
        Assert.True(P().wallCrashed);
        Assert.Equal(0, P().avaiableLaneIndex);
        Assert.True(P().transform.position.z < 150f);
    }

    [Theory]
    [InlineData(0, 90f)]
    [InlineData(2, 270f)]
    public void ASideLaneTurnsAtTheForkAndTheRunGoesOn(int lane, float turned)
    {
        Host host = Runner.Start(obstacles: false);
        GameObject fork = Runner.Paths().currentTurningPath;
        // The side lane is played until the manager switches to a new turning path. The fork just
        // left must have turned 90 degrees for lane 0 or 270 for lane 2, and three more seconds
        // must keep the player alive at that lane's x.
        Runner.Play(host, 20f, lane, () => Runner.Paths().currentTurningPath != fork);
        Assert.Equal(turned, fork.transform.eulerAngles.y, 1);
        Runner.Play(host, 3f, lane);
        Assert.True(P().isPlaying);
        Assert.Equal(Runner.LaneX[lane], P().transform.position.x, 1);
    }

    [Fact]
    public void TheMiddleLaneCrashesAtTheFork()
    {
        Host host = Runner.Start(obstacles: false);
        GameObject fork = Runner.Paths().currentTurningPath;
        // The run stays in lane 0 until it is within 8 units of the fork and then moves to the
        // middle lane. Two seconds there must end in a wall crash, with the fork still unrotated
        // at 0.
        Runner.Play(host, 20f, 0, () => fork.transform.position.z - P().transform.position.z < 8f);
        host.Execute("key RightArrow");
        Runner.Play(host, 2f, 1);
        Assert.False(P().isPlaying);
        Assert.True(P().wallCrashed);
        Assert.Equal(0f, fork.transform.eulerAngles.y);
    }

    [Fact]
    public void AfterTheTurnsThePlaceChangesAndTheSpeedCapRises()
    {
        // A placeChangeThreshold of 1, set during setup, lets currentPlace reach 1 within the 40 s
        // budget.
        Host host = Runner.Start(obstacles: false, setup: () => Runner.Paths().placeChangeThreshold = 1);
        float cap = P().velocityMax;
        // The pickup made from 106, placed 6 units ahead in lane 0, must start flying and play
        // FlySound.
        Runner.Ahead(Runner.Pickup(106), 6f, 0);
        Runner.Play(host, 5f);
        Assert.True(P().playerFlying);
        Assert.True(GameObject.Find("FlySound").GetComponent<AudioSource>().isPlaying);
        // Reaching place 1 raises velocityMax by exactly 1.5 and makes the first transaction path
        // the current turning path. It also ends flying and stops its sound, and five seconds
        // later the player is running on the ground at y = 0.1.
        Runner.Play(host, 40f, 0, () => Runner.Paths().currentPlace == 1);
        Assert.Equal(1, Runner.Paths().currentPlace);
        Assert.Equal(cap + 1.5f, P().velocityMax);
        Assert.Same(Runner.Paths().transactionPaths[0], Runner.Paths().currentTurningPath);
        Assert.False(P().playerFlying);
        Assert.False(GameObject.Find("FlySound").GetComponent<AudioSource>().isPlaying);
        Runner.Play(host, 5f);
        Assert.True(P().isPlaying);
        Assert.Equal(0.1f, P().transform.position.y, 1);
    }

    [Fact]
    public void PickupsCountCoinsDoubleThemPullThemAndFly()
    {
        Host host = Runner.Start(obstacles: false);
        // Items are laid 4, 8 and 12 units ahead in lane 0. A count of 3 after 0.8 s means the
        // coin after the pickup from 102 counted twice, 1 + 2.
        Runner.Ahead(Runner.Make(100), 4f, 0);
        Runner.Ahead(Runner.Pickup(102), 8f, 0);
        Runner.Ahead(Runner.Make(100), 12f, 0);
        Engine.RunSeconds(0.8f);
        Assert.Equal(3, P().coinCollected);
        Assert.Equal("3", Play.Text("coinText"));

        Runner.Ahead(Runner.Pickup(101), 4f, 0);
        // This coin is 18 units ahead in lane 2, outside the runner's lane. It is reached only
        // through the magnet: isMagnetOn is set after 0.3 s and the coin is collected by 0.8 s. It
        // still counts double, so 3 + 2 = 5.
        GameObject far = Runner.Ahead(Runner.Make(100), 18f, 2);
        Engine.RunSeconds(0.3f);
        Assert.True(far.GetComponent<CoinScript>().isMagnetOn);
        Engine.RunSeconds(0.5f);
        Assert.False(far.activeSelf);
        Assert.Equal(5, P().coinCollected);

        Runner.Ahead(Runner.Pickup(106), 4f, 0);
        Engine.RunSeconds(1.5f);
        Assert.True(P().playerFlying);
        // Flying holds y at about 6 and switches OtherSounds to the Fly clip. A tilt of 1 then
        // moves x right by more than one unit within 0.2 s.
        Assert.Equal(6f, P().transform.position.y, 0);
        Assert.Equal("Fly", GameObject.Find("OtherSounds").GetComponent<AudioSource>().clip.name);
        float x = P().transform.position.x;
        host.Execute("tilt 1");
        Engine.RunSeconds(0.2f);
        Assert.True(P().transform.position.x > x + 1f);
    }

    [Fact]
    public void AShieldAbsorbsOneHitAndTheNextCrashes()
    {
        Host host = Runner.Start(obstacles: false);
        // The shield from pickup 105 absorbs the first obstacle made from 201 and is spent, so
        // gotShield is false while the run goes on. The next obstacle, placed 6 units ahead, ends
        // the run.
        Runner.Ahead(Runner.Pickup(105), 4f, 0);
        Runner.Ahead(Runner.Make(201), 12f, 0);
        Engine.RunSeconds(0.8f);
        Assert.True(P().isPlaying);
        Assert.False(P().gotShield);
        Runner.Ahead(Runner.Make(201), 6f, 0);
        Engine.RunSeconds(0.5f);
        Assert.False(P().isPlaying);
    }

    [Fact]
    public void InvisibilityPassesObstaclesAndAWallCrashGoesOn()
    {
        Host host = Runner.Start(obstacles: false);
        // While invisible, the obstacle does not end the run. The right key afterwards leaves
        // positionSelector at 0, and no wall crash happens over 3 s.
        Runner.Ahead(Runner.Pickup(103), 4f, 0);
        Runner.Ahead(Runner.Make(201), 12f, 0);
        Engine.RunSeconds(0.8f);
        Assert.True(P().isPlaying);
        Assert.True(P().gotInvisibility);
        host.Execute("key RightArrow");
        Engine.RunSeconds(3f);
        Assert.True(P().isPlaying);
        Assert.Equal(0, P().positionSelector);
        Assert.False(P().wallCrashed);
    }

    [Fact]
    public void EachBoostButtonLowersItsCountAndComesBackWhenItsTimerEnds()
    {
        // Each boost count starts at 2. A press must show 1 and make that button unclickable while
        // its boost runs.
        Host host = Runner.Start(pref => { pref.shieldBoostCount = 2; pref.coinBoostCount = 2; pref.slowMotionBoostCount = 2; }, obstacles: false);
        Engine.RunSeconds(1f);
        foreach (string button in new[] { "shieldButton", "coinDoublerButton", "slowmotionButton" })
        {
            Assert.True(host.Click(button), button);
            Assert.Equal("1", Play.Text(button + "CountText"));
            Assert.NotNull(Host.Unclickable(button));
        }
        GamePref pref = Play.Game().gamePref;
        // Each count is now 1, so the sum minus 2 is 1 + 1 + 1 - 2 = 1.
        Assert.Equal(1, pref.shieldBoostCount + pref.coinBoostCount + pref.slowMotionBoostCount - 2);
        Assert.True(P().gotShield && P().gotCoinBoost && P().gotSlowmotion);
        Runner.Ahead(Runner.Pickup(101), 3f, 0);
        Runner.Ahead(Runner.Pickup(103), 6f, 0);
        // The magnet and invisibility pickups run on top of the three active boosts, and the
        // magnet shows magnetBoostImage.
        Engine.RunSeconds(0.6f);
        Assert.True(P().gotMagnet && P().gotInvisibility);
        Assert.NotNull(GameObject.Find("magnetBoostImage"));
        // Each wait is capped at 30 s, and the shield and coin doubler buttons must become usable
        // again as soon as their flags clear.
        Runner.Play(host, 30f, 0, () => !P().gotShield);
        Assert.Null(Host.Unclickable("shieldButton"));
        Runner.Play(host, 30f, 0, () => !P().gotCoinBoost);
        Assert.Null(Host.Unclickable("coinDoublerButton"));
        Runner.Play(host, 30f, 0, () => !P().gotSlowmotion);
        Assert.True(P().isPlaying);
        // Once magnet and invisibility end, both boost images are gone. Time.timeScale is back to
        // 1 after slow motion, and the slow motion button works again.
        Runner.Play(host, 30f, 0, () => !P().gotMagnet && !P().gotInvisibility);
        Assert.False(P().gotMagnet || P().gotInvisibility);
        Assert.Null(GameObject.Find("magnetBoostImage"));
        Assert.Null(GameObject.Find("invisBoostImage"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Host.Unclickable("slowmotionButton"));
    }

    [Fact]
    public void TheHeadstartIsOfferedFirstSpeedsAndSteersAndEndsAtItsTrigger()
    {
        // With two headstarts and one shield, the headstart button is usable first while the
        // shield button is not yet active. A press spends one headstart and sets the velocity to
        // at least 45.
        Host host = Runner.Start(pref => { pref.headStartBoostCount = 2; pref.shieldBoostCount = 1; }, obstacles: false, setup: () => Runner.Paths().placeChangeThreshold = 1);
        Engine.RunSeconds(0.5f);
        Assert.Null(Host.Unclickable("headstartButton"));
        Assert.Null(GameObject.Find("shieldButton"));
        Assert.True(host.Click("headstartButton"));
        Assert.Equal(1, Play.Game().gamePref.headStartBoostCount);
        Assert.True(P().gotHeadstart);
        Assert.True(P().velocity >= 45f);
        // A solid block 8 units wide in lane 1 must not end the run during the headstart.
        GameObject block = Runner.Ahead(Runner.Make(201), 6f, 1);
        block.GetComponent<BoxCollider>().isTrigger = false;
        block.GetComponent<BoxCollider>().size = new Vector3(8f, 1.5f, 1f);
        Engine.RunSeconds(0.5f);
        Assert.True(P().isPlaying);
        int place = Runner.Paths().currentPlace;
        // Frames run until the headstart ends, capped at 3600. The end must advance currentPlace
        // by one, bring the velocity back to about 29, and show the shield button.
        for (int frame = 0; frame < 3600 && P().gotHeadstart; frame++) Engine.RunFrame();
        Assert.False(P().gotHeadstart);
        Assert.True(P().isPlaying);
        Assert.Equal(place + 1, Runner.Paths().currentPlace);
        Assert.Equal(29f, P().velocity, 0);
        Assert.NotNull(GameObject.Find("shieldButton"));
    }

    [Fact]
    public void TheTutorialStopsFourTimesForRightLeftUpDownThenIsSaved()
    {
        Host host = Runner.Start(obstacles: false, tutorial: true);
        string[] keys = { "RightArrow", "LeftArrow", "UpArrow", "DownArrow" };
        for (int step = 1; step <= 4; step++)
        {
            // Up to 600 frames run until the tutorial pauses. Each pause is numbered 1 to 4 by
            // tutorialIndex and shows tutorialPrompt, while TutorialIsActive is still saved as 0.
            for (int frame = 0; frame < 600 && !P().tutorialPause; frame++) Engine.RunFrame();
            Assert.Equal(step, P().tutorialIndex);
            Assert.NotNull(GameObject.Find("tutorialPrompt"));
            Assert.Equal(0, PlayerPrefs.GetInt("TutorialIsActive"));
            // The step's key, taken in the order right, left, up, down, resumes play at once and
            // hides the prompt.
            host.Execute("key " + keys[step - 1]);
            Assert.False(P().tutorialPause);
            Assert.Null(GameObject.Find("tutorialPrompt"));
        }
        // Only after the fourth step is TutorialIsActive saved as 1, and the controller's field
        // matches it.
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialIsActive"));
        Assert.Equal(1, P().tutorialIsActive);
    }

    [Fact]
    public void MissionsCountInARunSlideInWhenDoneAndThreeRaiseTheLevel()
    {
        MissionPlayerPref missions = new MissionPlayerPref();
        // Three missions with parameters 2, 1 and 1 let each one finish within a few inputs.
        missions.selectedMissions.Add(new MissionScript { type = 1, key = "MISSIONJUMP", parameter = 2, skippable = true });
        missions.selectedMissions.Add(new MissionScript { type = 8, key = "MISSIONSLIDE", parameter = 1, skippable = true });
        missions.selectedMissions.Add(new MissionScript { type = 4, key = "MISSIONCOLLECT", parameter = 1, skippable = true });
        Host host = Runner.Start(missions: missions, obstacles: false);
        MissionManager manager = Play.Missions();
        host.Execute("key UpArrow");
        Engine.RunSeconds(1f);
        // The first jump counts 1 of 2. The second completes the mission and slides
        // missionCompletePanel below y = 1920, with the description followed by COMPLETED.
        Assert.Equal(1, manager.missionPlayerPref.selectedMissions[0].count);
        host.Execute("key UpArrow");
        Engine.RunSeconds(1f);
        Assert.True(manager.missionPlayerPref.selectedMissions[0].completed);
        Assert.Equal("Jump 2 times COMPLETED", Play.Text("missionCompleteText"));
        Assert.True(GameObject.Find("missionCompletePanel").transform.position.y < 1920f);
        // The slide completes the second mission at once, but missionLevel stays 1 until a coin
        // taken 4 units ahead finishes the third mission. That raises the level to 2 and sets
        // createNewMissionSet.
        host.Execute("key DownArrow");
        Assert.True(manager.missionPlayerPref.selectedMissions[1].completed);
        Assert.Equal(1, Play.Game().gamePref.missionLevel);
        Runner.Ahead(Runner.Make(100), 4f, 0);
        Engine.RunSeconds(0.5f);
        Assert.Equal(2, Play.Game().gamePref.missionLevel);
        Assert.True(manager.missionPlayerPref.createNewMissionSet);
        Assert.Equal("ALL MISSIONS DONE! SCORE MULTIPLIER UP", Play.Text("missionCompleteText"));
    }

    static GameObject SpawnLetter()
    {
        // Puts an empty anchor 20 units ahead and sets spawnCap to 3, then pulls up to three
        // letters at it. It returns the first active member of alphabet, or null if no pull
        // produced one.
        PoolManager pool = GameObject.Find("PoolManager").GetComponent<PoolManager>();
        GameObject anchor = Runner.Ahead(new GameObject("anchor"), 20f, 0);
        pool.letterSystem.spawnCap = 3;
        for (int i = 0; i < 3; i++)
        {
            pool.PullLetter(anchor.transform, null);
            foreach (GameObject letter in pool.alphabet) if (letter.activeSelf) return letter;
        }
        return null;
    }

    [Fact]
    public void LettersComeInWordOrderAndTheWordPaysOnce()
    {
        // The word is AB, and lastLogin is now so the word stays current. Setup raises the
        // LetterSystem spawnCap to 1000.
        Host host = Runner.Start(pref => { pref.currentWord = "AB"; pref.lastLogin = DateTime.Now.ToString(); pref.coinCount = 100; }, obstacles: false,
            setup: () => GameObject.Find("LetterSystem").GetComponent<LetterSystem>().spawnCap = 1000);
        Assert.Equal("LetterA", SpawnLetter().name);
        Engine.RunSeconds(1f);
        // Letters come in word order: A first, then B. After A is taken, the panel wraps A in a
        // color tag.
        Assert.Equal("<color=#ffff00ff>A</color>B", GameObject.Find("wordPanelText").GetComponent<Text>().text);
        Assert.Equal("LetterB", SpawnLetter().name);
        Engine.RunSeconds(1f);
        // Finishing the word pays 500, so 100 + 500 = 600. After that no letter spawns and the
        // coins stay at 600, so the word pays only once.
        Assert.Equal(600, Play.Game().gamePref.coinCount);
        Assert.True(Play.Game().gamePref.wordCompleted);
        Assert.Null(SpawnLetter());
        Assert.Equal(600, Play.Game().gamePref.coinCount);
    }

    [Theory]
    [InlineData(23, false)]
    [InlineData(25, true)]
    public void ANewWordComesAfter24HoursAndNotBefore(int hours, bool fresh)
    {
        // A completed word QQQ with the last login 23 or 25 hours back. At 25 hours a new word
        // replaces the fully colored QQQ and both completed flags reset. At 23 hours everything
        // stays as it was.
        Play.Menu(pref =>
        {
            pref.currentWord = "QQQ";
            pref.wordCompleted = true;
            pref.lastLogin = DateTime.Now.AddHours(-hours).ToString();
        });
        LetterSystem letters = GameObject.Find("LetterSystem").GetComponent<LetterSystem>();
        Assert.Equal(fresh, letters.currentWord != "<color=#ffff00ff>QQQ</color>");
        Assert.Equal(!fresh, Play.Game().gamePref.wordCompleted);
        Assert.Equal(!fresh, letters.isWordCompleted);
    }

    [Theory]
    [InlineData("ENG", "signEN", "signTR")]
    [InlineData("TR", "signTR", "signEN")]
    public void TheHighScoreSignShowsTheBestInTheLanguage(string language, string shown, string hidden)
    {
        // The setup hook writes HighScore and CurrentLanguage before the menu loads. Only the sign
        // for that language is active, and its child 1 TextMesh shows 4321.
        Play.Menu(setup: () =>
        {
            PlayerPrefs.SetInt("HighScore", 4321);
            PlayerPrefs.SetString("CurrentLanguage", language);
        });
        Assert.Null(GameObject.Find(hidden));
        Assert.Equal("4321", GameObject.Find(shown).transform.GetChild(1).GetComponent<TextMesh>().text);
    }

    [Fact]
    public void WithNoSavedLanguageTheSignFollowsTheDeviceLanguage()
    {
        // A fresh save with ShowComic already 1, as after the first launch, and no
        // CurrentLanguage. With an en-US UI culture the English sign is shown and ENG gets saved.
        Play.FreshSave();
        PlayerPrefs.SetInt("ShowComic", 1);
        PlayerPrefs.SetInt("HighScore", 4321);
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Play.Start(1);
        Engine.RunSeconds(1.5f);
        Assert.Null(GameObject.Find("signTR"));
        Assert.Equal("4321", GameObject.Find("signEN").transform.GetChild(1).GetComponent<TextMesh>().text);
        Assert.Equal("ENG", PlayerPrefs.GetString("CurrentLanguage"));
    }

    [Fact]
    public async Task APieceWithOneBoostSpotStillComesAndTheRunGoesOn()
    {
        GameObject firstPiece = null;
        // The run goes on a separate task so that a hang shows as a failure: WhenAny must return
        // run before the 60 s delay.
        Task run = Task.Run(() =>
        {
            Host host = Runner.Start(obstacles: false, setup: () =>
            {
                // Setup walks every place and piece under normalPaths into child 0 and each of its
                // sets. For each set it destroys children of the set's child 2 until only one
                // remains. DestroyImmediate removes a child at once, so childCount drops and the
                // while loop ends.
                Transform places = Runner.Paths().normalPaths.transform;
                for (int place = 0; place < places.childCount; place++)
                    for (int piece = 0; piece < places.GetChild(place).childCount; piece++)
                    {
                        Transform sets = places.GetChild(place).GetChild(piece).GetChild(0);
                        for (int set = 0; set < sets.childCount; set++)
                            while (sets.GetChild(set).GetChild(2).childCount > 1) UnityEngine.Object.DestroyImmediate(sets.GetChild(set).GetChild(2).GetChild(1).gameObject);
                    }
            });
            firstPiece = Runner.Paths().track.transform.GetChild(0).gameObject;
            Runner.Play(host, 20f);
        });
        Assert.Same(run, await Task.WhenAny(run, Task.Delay(TimeSpan.FromSeconds(60))));
        // After 20 s the run must still be going and the first piece must be inactive.
        Assert.True(P().isPlaying);
        Assert.False(firstPiece.activeSelf);
    }

    [Fact]
    public void TheWaterScrollsThePropSpinsAndTheFollowerKeepsItsDistance()
    {
        Host host = Runner.Start(obstacles: false);
        Engine.RunSeconds(1f);
        // The water's texture offset y must equal time times 0.1 to three decimals, so it is 0.1
        // at 1 s.
        Assert.Equal(Time.time * 0.1f, GameObject.Find("Water").GetComponent<Renderer>().material.mainTextureOffset.y, 3);
        float angle = GameObject.Find("SpinningProp").transform.localEulerAngles.x;
        Engine.RunSeconds(0.3f);
        // The prop's x angle must change within 0.3 s, and the Skyline stays 200 units ahead of
        // the camera in z, within 1 unit.
        Assert.NotEqual(angle, GameObject.Find("SpinningProp").transform.localEulerAngles.x);
        Assert.True(Mathf.Abs(GameObject.Find("Main Camera").transform.position.z + 200f - GameObject.Find("Skyline").transform.position.z) < 1f);
    }
}
