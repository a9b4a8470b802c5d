// Scene 1, the game, built in code: the menu side (main menu, settings, credits, missions, store,
// pause and end panels with their labels), the system scripts, the music and sound managers, the
// player and the camera. No level design, blank art.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static Transform canvas;

    /// <summary>Gives a UI object a UIPositionsScript: its final marker where it stands now, its start marker at (x, y), and moves it there.</summary>
    static GameObject Slides(GameObject go, float x, float y, bool active)
    {
        // The marker objects are parented to the canvas, not to go. Moving go afterwards leaves
        // both markers where they were made.
        UIPositionsScript positions = go.AddComponent<UIPositionsScript>();
        positions.finalPosition = UI(go.name + "Final", canvas, go.transform.position.x, go.transform.position.y);
        positions.startPosition = UI(go.name + "Start", canvas, x, y);
        // Any children of go, such as labels made before this call, move with it by the same
        // offset.
        go.transform.position = new Vector3(x, y, 0f);
        go.SetActive(active);
        return go;
    }

    static GameObject Template(string name, Transform parent)
    {
        // The result is an inactive picture at the origin. Callers keep it only through a script
        // field, never as a visible part of the layout.
        GameObject go = Picture(name, parent, 0f, 0f).gameObject;
        go.SetActive(false);
        return go;
    }

    static Text Count(Button button, float x, float y)
    {
        // Builds a two-level chain, button → holder picture → label, all at the button's own
        // point. The label is reachable only through that hierarchy.
        Image holder = Picture(button.name + "Count", button.transform, x, y);
        return Label(button.name + "CountText", holder.transform, x, y);
    }

    /// <summary>The persistent SoundAndMusic singleton that scenes 0 and 1 hold.</summary>
    static void PersistentSound()
    {
        // Makes a new SoundAndMusic object on each call. Both BuildSplash and BuildGame call it,
        // so each of those scenes builds its own.
        new GameObject("SoundAndMusic").AddComponent<SoundAndMusic>().isPersistant = true;
    }

    static void BuildGame()
    {
        PersistentSound();
        // The game controller, the ads initializer and the mission panel script share this one
        // object. BuildStore depends on that when it fetches the ads component through
        // game.GetComponent.
        GameObject systems = new GameObject("InGameSystemScripts");
        GameControllerScript game = systems.AddComponent<GameControllerScript>();
        UnityAdsInitializer ads = systems.AddComponent<UnityAdsInitializer>();
        MissionPanelScript missionPanel = systems.AddComponent<MissionPanelScript>();
        UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
        MissionManager missions = new GameObject("MissionManager").AddComponent<MissionManager>();
        LetterSystem letters = new GameObject("LetterSystem").AddComponent<LetterSystem>();
        GameObject storeScripts = new GameObject("StoreScripts");
        StorePanelScript store = storeScripts.AddComponent<StorePanelScript>();
        storeScripts.AddComponent<Purchaser>();
        MusicManager music = new GameObject("MusicManager").AddComponent<MusicManager>();
        music.gameObject.AddComponent<AudioSource>();
        // The clip is a blank AudioClip that carries only a name.
        music.musics = new[] { new AudioClip { name = "MenuMusic" } };
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.gameObject.AddComponent<AudioSource>();
        sound.sounds = new[] { new AudioClip { name = "Click" } };

        GameObject player = new GameObject("Player");
        player.tag = "Player";
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        PlayerController runner = player.AddComponent<PlayerController>();
        // The runner is added disabled. The camera and the game controller still get a reference
        // to it below.
        runner.enabled = false;
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 5f, -3f);
        camera.AddComponent<Camera>();
        // A kinematic Rigidbody is not driven by physics forces, so only scripts move the camera.
        camera.AddComponent<Rigidbody>().isKinematic = true;
        CameraSmoothFollow follow = camera.AddComponent<CameraSmoothFollow>();
        follow.target = player.transform;
        follow.playerScript = runner;
        follow.gameControlScript = game;
        follow.cameraLerpSpeed = 0.01f;

        // The canvas sits at the origin, so every x, y passed to the helpers is a screen-pixel
        // position. This line must run before any Slides call or panel builder, or those would
        // parent to a null canvas.
        canvas = UI("Canvas", null, 0f, 0f).transform;
        game.UIManager = ui;
        game.gamePref = new GamePref();
        game.playerAnimator = player.GetComponent<Animator>();
        game.playerControllerScript = runner;
        game.cameraScript = follow;
        game.mps = missionPanel;
        game.missionManager = missions;
        game.musicManager = music;
        game.letterSystem = letters;
        ui.gameContoller = game;
        music.gameController = game;
        sound.gameController = game;
        store.gameController = game;
        store.missionManager = missions;
        ads.storePanelScript = store;
        missions.gameController = game;
        missions.playerController = runner;
        missions.storePanelScript = store;
        // Resources.Load returns null if no MissionDatabase asset has this name.
        missions.missionDatabase = Resources.Load<MissionDatabase>("MissionDatabase");
        missionPanel.missionManager = missions;
        missionPanel.letterSystem = letters;
        letters.gameController = game;
        letters.words = new[] { "RUNNER", "TEMPLE", "RIVER", "FOREST", "WANDER", "GOLDEN", "SHADOW" };
        // The letters limit is set to 3 alongside the seven-word list.
        letters.spawnCap = 3;

        // Each builder appends its panels to the canvas in call order, so the main menu is the
        // canvas's earliest child and the end panels come later.
        BuildMainMenu(game, ui, ads, music, sound);
        BuildMissionsPanel(game, ui, missionPanel);
        BuildStore(game, ui, store);
        BuildInGame(game, ui, missions, letters);
        BuildEndPanels(game, ui);
        BuildRun(game, ui, missions, letters, music, sound);
    }

    static void BuildMainMenu(GameControllerScript game, UIManager ui, UnityAdsInitializer ads, MusicManager music, SoundManager sound)
    {
        // The main panel is the root of the menu, and the UI manager and the game controller hold
        // it as the same object.
        GameObject main = UI("mainPanel", canvas, 540f, 960f);
        ui.mainPanel = main;
        game.mainMenuPanel = main;
        // The icon is created at (540, 1500). Its start marker and starting spot are 800 pixels
        // higher, at (540, 2300), and it begins hidden.
        ui.gameIcon = Slides(Picture("gameIcon", main.transform, 540f, 1500f).gameObject, 540f, 2300f, false);
        Button play = Clickable("playButton", main.transform, 540f, 900f, game.StartGame);
        ui.play = Label("play", play.transform, 540f, 900f);
        ui.playButton = play.gameObject;
        // The play button is not given a start marker like its neighbours; it is only hidden.
        play.gameObject.SetActive(false);
        Button shop = Clickable("shopButton", main.transform, 250f, 600f, () => { game.ShowStore(); GameObject.Find("StoreScripts").GetComponent<StorePanelScript>().OpenStorePanel(); });
        ui.shop = Label("shop", shop.transform, 250f, 600f);
        // Buttons on the left start at x = -300 and buttons on the right at x = 1380. Each keeps
        // its built position as its final marker.
        ui.shopButton = Slides(shop.gameObject, -300f, 600f, false);
        Button missions = Clickable("missionsButton", main.transform, 830f, 600f, game.ShowMissions);
        ui.missions = Label("missions", missions.transform, 830f, 600f);
        ui.missionsButton = Slides(missions.gameObject, 1380f, 600f, false);
        Button settings = Clickable("settingsButton", main.transform, 250f, 350f, game.ShowSettings);
        ui.settings = Label("settings", settings.transform, 250f, 350f);
        // The watch-video button rides on the settings button, so it slides out with the menu.
        Button watchVideo = Clickable("watchVideoButton", settings.transform, 250f, 150f, () => game.WatchVideo(false));
        // These labels are placed with absolute coordinates, as are all positions here, so they
        // are not offsets from the button.
        ui.watchFreeText = Label("watchFreeText", watchVideo.transform, 150f, 150f);
        ui.watch = Label("watch", watchVideo.transform, 250f, 170f);
        ui.video = Label("video", watchVideo.transform, 250f, 130f);
        ads.watchVideoButton = watchVideo.gameObject;
        watchVideo.gameObject.SetActive(false);
        // This Slides call comes after the watch-video button was added as a child. Moving
        // settings from x = 250 to -300 carries the child from (250, 150) to (-300, 150).
        ui.settingsButton = Slides(settings.gameObject, -300f, 350f, false);
        // The comics button is created, given its markers and hidden in one expression, and it has
        // no label.
        ui.comicsButton = Slides(Clickable("comicsButton", main.transform, 830f, 350f, game.OpenComicsScene).gameObject, 1380f, 350f, false);

        // The settings panel is a child of the main panel, not of the canvas, so it moves and
        // hides together with the main panel.
        GameObject settingsPanel = UI("settingsPanel", main.transform, 540f, 960f);
        Transform s = settingsPanel.transform;
        // Codes and flags are listed in the same order, so entry i of one array goes with entry i
        // of the other.
        ui.languageCodes = new[] { "TR_TÜRKÇE", "ENG_ENGLISH" };
        ui.languageFlag = new[] { new Sprite { name = "flagTR" }, new Sprite { name = "flagENG" } };
        Clickable("PreviousLanguage", s, 300f, 1450f, ui.PreviousLanguage);
        Clickable("NextLanguage", s, 780f, 1450f, ui.NextLanguage);
        ui.languageButtonText = Label("languageButtonText", s, 540f, 1500f);
        ui.languageFlagImage = Picture("languageFlagImage", s, 540f, 1400f);
        Button musicButton = Clickable("musicButtonImage", s, 300f, 1200f, music.OnOffSound);
        // GetComponent finds the Image that Clickable added to make the button. The two inactive
        // templates below are handed to the same manager with it.
        music.musicButtonImage = musicButton.GetComponent<Image>();
        music.musicButtonText = Label("musicButtonText", musicButton.transform, 300f, 1120f);
        music.onMusicImage = Template("onMusicImage", s);
        music.offMusicImage = Template("offMusicImage", s);
        // The sound button is built the same way as the music one, but for the sound manager and
        // on the right side at x = 780.
        Button soundButton = Clickable("soundButtonImage", s, 780f, 1200f, sound.OnOffSound);
        sound.soundButtonImage = soundButton.GetComponent<Image>();
        sound.soundButtonText = Label("soundButtonText", soundButton.transform, 780f, 1120f);
        sound.onSoundImage = Template("onSoundImage", s);
        sound.offSoundImage = Template("offSoundImage", s);
        ui.creaditsButtonText = Label("creaditsButtonText", Clickable("ShowCreditsPanel", s, 540f, 900f, () => ui.ShowCreditsPanel(true)).transform, 540f, 900f);
        // This is a root object outside the canvas. The two settings buttons below take their
        // click handlers from it.
        FacebookScript facebook = new GameObject("FacebookScript").AddComponent<FacebookScript>();
        ui.share = Label("share", Clickable("Share", s, 300f, 700f, facebook.Share).transform, 300f, 700f);
        Clickable("ShowGameCenter", s, 780f, 700f, facebook.ShowGameCenter);
        // Like the shop button, this looks up the Purchaser by the "StoreScripts" name each time
        // it is clicked.
        ui.restore = Label("restore", Clickable("RestorePurchases", s, 540f, 500f, () => GameObject.Find("StoreScripts").GetComponent<Purchaser>().RestorePurchases()).transform, 540f, 500f);
        Clickable("ShowMenuFromSettings", s, 540f, 250f, game.ShowMenuFromSettings);
        // The panel's final marker is the centre (540, 960), and it starts off to the right at x =
        // 1620.
        ui.settingsPanel = Slides(settingsPanel, 1620f, 960f, false);
        game.settingsPanel = ui.settingsPanel;

        // The credits panel sits directly under the canvas with no slide markers. It is only
        // switched active and inactive.
        GameObject credits = UI("creditsPanel", canvas, 540f, 960f);
        CreditsController scroll = credits.AddComponent<CreditsController>();
        // The text starts at y = -200, the same height as firstPosition, with topPoint far above
        // at 2100.
        scroll.creditText = Label("creditText", credits.transform, 540f, -200f, "A game by the wanderers. Code, art, music and stories: the team. Thank you for playing!").gameObject;
        // downPointInner is a child of the credit text, 300 pixels below it, so it moves along
        // with the text.
        scroll.downPointInner = UI("downPointInner", scroll.creditText.transform, 540f, -500f).transform;
        scroll.topPoint = UI("topPoint", credits.transform, 540f, 2100f).transform;
        scroll.firstPosition = UI("firstPosition", credits.transform, 540f, -200f).transform;
        scroll.speed = 300f;
        Clickable("CloseCreditsPanel", credits.transform, 540f, 150f, () => ui.ShowCreditsPanel(false));
        credits.SetActive(false);
        ui.creditsPanel = credits;
    }

    static void BuildMissionsPanel(GameControllerScript game, UIManager ui, MissionPanelScript panel)
    {
        // The missions panel finishes at the centre and starts below at y = -1000.
        GameObject missions = UI("missionsPanel", canvas, 540f, 960f);
        Transform m = missions.transform;
        ui.daily = Label("daily", m, 540f, 1700f);
        panel.WordText = Label("WordText", m, 540f, 1600f);
        panel.dailyMissionCompleteImage = Picture("dailyMissionCompleteImage", m, 900f, 1600f).gameObject;
        // The complete image starts hidden, but the bonus reward image below is left active.
        panel.dailyMissionCompleteImage.SetActive(false);
        panel.dailyMissionBonusRewardImage = Picture("dailyMissionBonusRewardImage", m, 900f, 1600f).gameObject;
        panel.tick = Template("tick", m);
        panel.skip = Template("skip", m);
        // The array length matches the loop's three rows. Each list below receives one entry per
        // row, in row order 0, 1, 2.
        ui.skipButtonsTexts = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            // The rows sit at y = 1350, 1100 and 850.
            float y = 1350f - 250f * i;
            Text text = Label("missionText" + i, m, 400f, y);
            // The "to go" label is a child of the row text, 60 pixels lower, and is stored in no
            // field.
            Label("missionToGo" + i, text.transform, 400f, y - 60f);
            panel.txt.Add(text);
            // This button has no click handler, and it shares the point (900, y) with the skip
            // button built next.
            panel.buttons.Add(Clickable("missionButton" + i, m, 900f, y, null).gameObject);
            // A C# for loop has one shared variable, so a lambda capturing i would see 3 on every
            // click. The per-iteration copy gives each skip button its own row number.
            int index = i;
            Button skip = Clickable("SkipMissionButton" + i, m, 900f, y, () => panel.SkipMissionButton(index));
            ui.skipButtonsTexts[i] = Label("skipText" + i, skip.transform, 900f, y);
            panel.buttonsSkip.Add(skip.gameObject);
        }
        ui.nextscore = Label("nextscore", m, 400f, 600f);
        panel.missionlevel = Label("missionlevel", m, 800f, 600f);
        Clickable("ShowMenuFromMissions", m, 540f, 250f, game.ShowMenuFromMissions);
        // game.missionManager is read at click time, not when the button is built.
        Clickable("DebugResetMissions", m, 900f, 250f, () => game.missionManager.DebugResetMissions());
        // Both the UI manager and the game controller hold the same missions panel.
        ui.missionsPanel = Slides(missions, 540f, -1000f, false);
        game.missionPanel = ui.missionsPanel;
    }

    /// <summary>A single-use boost row of the store: its count text and its buy button with the cost on it.</summary>
    static void SingleUseRow(string prefix, string buy, Transform panel, float y, UnityEngine.Events.UnityAction onBuy, out Text count, out Text cost)
    {
        // The count label goes at x = 600 and the buy button at x = 880, with the cost label
        // inside the button. The out parameters write straight into the store's fields.
        count = Label(prefix + "CountText", panel, 600f, y);
        cost = Label(prefix + "CostText", Clickable(buy, panel, 880f, y, onBuy).transform, 880f, y);
    }

    /// <summary>An upgrade row of the store: level text, bar, and the upgrade button with the cost on it.</summary>
    static GameObject UpgradeRow(string prefix, string bar, string costPrefix, string buttonName, Transform panel, float y, UnityEngine.Events.UnityAction onBuy,
        out Text level, out Image fill, out Text cost)
    {
        // Columns run level at 450, bar at 650 and button at 900. The bar picture takes its object
        // name from bar, not from prefix.
        level = Label(prefix + "LevelText", panel, 450f, y);
        fill = Picture(bar, panel, 650f, y);
        Button button = Clickable(buttonName, panel, 900f, y, onBuy);
        cost = Label(costPrefix + "CostText", button.transform, 900f, y);
        return button.gameObject;
    }

    static void BuildStore(GameControllerScript game, UIManager ui, StorePanelScript store)
    {
        GameObject panel = UI("storePanel", canvas, 540f, 960f);
        Transform t = panel.transform;
        Purchaser purchaser = store.GetComponent<Purchaser>();
        UnityAdsInitializer ads = game.GetComponent<UnityAdsInitializer>();
        store.coinText = Label("coinText", t, 300f, 1820f);
        store.gemText = Label("gemText", t, 800f, 1820f);
        store.panels = new GameObject[3];
        store.buttons = new GameObject[3];
        store.buttonsActivatedImages = new GameObject[3];
        store.buttonsDeactivatedImages = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // A per-iteration copy, so each tab button passes its own index rather than the final
            // loop value.
            int tab = i;
            // The tab buttons sit at x = 200, 540 and 880.
            store.buttons[i] = Clickable("buttons" + i, t, 200f + 340f * i, 1680f, () => store.ActivateSubPanel(tab)).gameObject;
            store.buttonsActivatedImages[i] = Template("buttonsActivatedImages" + i, t);
            store.buttonsDeactivatedImages[i] = Template("buttonsDeactivatedImages" + i, t);
        }
        // Only tabs 0 and 1 get a label, each placed at its tab's point.
        ui.singleuseitems = Label("singleuseitems", store.buttons[0].transform, 200f, 1680f);
        ui.upgrades = Label("upgrades", store.buttons[1].transform, 540f, 1680f);

        // All three sub-panels share the point (540, 1000) and are left active here.
        Transform single = UI("singleUsePanel", t, 540f, 1000f).transform;
        store.panels[0] = single.gameObject;
        ui.headstart = Label("headstart", single, 250f, 1450f);
        // Each row's caption is at x = 250. The rows step down by 250 pixels: 1450, 1200, 950,
        // 700.
        SingleUseRow("headstart", "BuyHeadstart", single, 1450f, store.BuyHeadstart, out store.headstartCountText, out store.headstartCostText);
        ui.slowmotion = Label("slowmotion", single, 250f, 1200f);
        SingleUseRow("slowmotion", "BuySlowmotion", single, 1200f, store.BuySlowmotion, out store.slowmotionCountText, out store.slowmotionCostText);
        ui.shield = Label("shield", single, 250f, 950f);
        SingleUseRow("shield", "BuyShield", single, 950f, store.BuyShield, out store.shieldCountText, out store.shieldCostText);
        ui.doublecoin = Label("doublecoin", single, 250f, 700f);
        // This row's objects are named with "coinBoost", so its labels are coinBoostCountText and
        // coinBoostCostText.
        SingleUseRow("coinBoost", "BuyCoinDoubler", single, 700f, store.BuyCoinDoubler, out store.coinBoostCountText, out store.coinBoostCostText);

        Transform upgrades = UI("upgradesPanel", t, 540f, 1000f).transform;
        store.panels[1] = upgrades.gameObject;
        ui.magnet = Label("magnet", upgrades, 200f, 1450f);
        // Each upgrade row's button is kept as well as its level text, bar and cost.
        store.magnetUpgradeButton = UpgradeRow("magnet", "magnetBar", "magnetUpgrade", "magnetUpgradeButton", upgrades, 1450f, store.BuyMagnetBoost,
            out store.magnetLevelText, out store.magnetBar, out store.magnetUpgradeCostText);
        ui.coinDoubler = Label("coinDoubler", upgrades, 200f, 1200f);
        store.coinUpgradeButton = UpgradeRow("coin", "doubleCoinBar", "coinUpgrade", "coinUpgradeButton", upgrades, 1200f, store.BuyCoinBoost,
            out store.coinLevelText, out store.doubleCoinBar, out store.coinUpgradeCostText);
        ui.invis = Label("invis", upgrades, 200f, 950f);
        store.invisibilityUpgradeButton = UpgradeRow("invisibility", "invisibleBar", "invisibilityUpgrade", "invisibilityUpgradeButton", upgrades, 950f, store.BuyInvisibilityBoost,
            out store.invisibilityLevelText, out store.invisibleBar, out store.invisibilityUpgradeCostText);
        ui.lucky = Label("lucky", upgrades, 200f, 700f);
        store.luckLevelUpgradeButton = UpgradeRow("luck", "luckyBar", "luckUpgrade", "luckLevelUpgradeButton", upgrades, 700f, store.BuyLuckBoost,
            out store.luckLevelText, out store.luckyBar, out store.luckUpgradeCostText);

        Transform coins = UI("coinsPanel", t, 540f, 1000f).transform;
        store.panels[2] = coins.gameObject;
        string[] coinLabels = { "bagofcoins", "amphoraofcoins", "pileofcoins", "crateofcoins", "mineofcoins" };
        string[] gemLabels = { "bagofgem", "amphoraofgem", "pileofgem", "crateofgem", "mineofgem" };
        Text[] coinNames = new Text[5], gemNames = new Text[5], packNames = new Text[5], coinCosts = new Text[5], packageCosts = new Text[5];
        // There are five rows at y = 1500, 1370, 1240, 1110 and 980.
        for (int i = 0; i < 5; i++)
        {
            float y = 1500f - 130f * i;
            // Declared inside the loop body, so each lambda captures its own values. Coin buttons
            // pass 1 to 5 and package buttons pass 6 to 10. For i = 0 that gives BuyConsumable1 at
            // (300, 1500) and BuyConsumable6 at (800, 1500).
            int coinPack = i + 1, package = i + 6;
            Button coinButton = Clickable("BuyConsumable" + coinPack, coins, 300f, y, () => purchaser.BuyConsumable(coinPack));
            coinNames[i] = Label(coinLabels[i], coinButton.transform, 250f, y);
            coinCosts[i] = Label("coinCost" + coinPack, coinButton.transform, 400f, y);
            Button packageButton = Clickable("BuyConsumable" + package, coins, 800f, y, () => purchaser.BuyConsumable(package));
            // Package labels are numbered by coinPack, so button BuyConsumable6 holds pack1 and
            // packageCost1.
            packNames[i] = Label("pack" + coinPack, packageButton.transform, 700f, y);
            gemNames[i] = Label(gemLabels[i], packageButton.transform, 800f, y);
            packageCosts[i] = Label("packageCost" + coinPack, packageButton.transform, 900f, y);
        }
        // The arrays are spread into the separate fields, with index 0 to 4 in the same order as
        // the label names above.
        ui.bagofcoins = coinNames[0]; ui.amphoraofcoins = coinNames[1]; ui.pileofcoins = coinNames[2]; ui.crateofcoins = coinNames[3]; ui.mineofcoins = coinNames[4];
        ui.bagofgem = gemNames[0]; ui.amphoraofgem = gemNames[1]; ui.pileofgem = gemNames[2]; ui.crateofgem = gemNames[3]; ui.mineofgem = gemNames[4];
        ui.pack1 = packNames[0]; ui.pack2 = packNames[1]; ui.pack3 = packNames[2]; ui.pack4 = packNames[3]; ui.pack5 = packNames[4];
        store.coinCost1 = coinCosts[0]; store.coinCost2 = coinCosts[1]; store.coinCost3 = coinCosts[2]; store.coinCost4 = coinCosts[3]; store.coinCost5 = coinCosts[4];
        store.packageCost1 = packageCosts[0]; store.packageCost2 = packageCosts[1]; store.packageCost3 = packageCosts[2]; store.packageCost4 = packageCosts[3]; store.packageCost5 = packageCosts[4];
        Button like = Clickable("facebookLikeButton", coins, 300f, 800f, store.FacebookLike);
        store.facebookLikeButton = like.gameObject;
        ui.facebookLike = Label("facebookLike", like.transform, 300f, 830f);
        ui.like = Label("like", like.transform, 300f, 770f);
        Button adForCoin = Clickable("ShowAdForCoin", coins, 800f, 800f, ads.ShowAdForCoin);
        ui.videoAd = Label("videoAd", adForCoin.transform, 800f, 830f);
        ui.free = Label("free", adForCoin.transform, 800f, 770f);

        Clickable("BackToMainMenuFromStore", t, 200f, 150f, game.BackToMainMenuFromStore);
        Clickable("ToStore", t, 880f, 150f, game.ToStore);
        // The store panel is hidden whole rather than given slide markers.
        panel.SetActive(false);
        game.storePanel = panel;
        ui.storeScreenPanel = panel;
    }

    static void BuildInGame(GameControllerScript game, UIManager ui, MissionManager missions, LetterSystem letters)
    {
        // The in-game panel itself stays active and unmoved; its children are the ones that slide.
        GameObject ingame = UI("ingamePanel", canvas, 540f, 960f);
        game.ingamePanel = ingame;
        Transform h = ingame.transform;
        ui.boostPositions = UI("boostPositions", h, 540f, 960f);
        ui.coinBGPanel = Slides(Picture("coinBGPanel", h, 900f, 1800f).gameObject, 1300f, 1800f, false);
        ui.scoreMultiBGPanel = Picture("scoreMultiBGPanel", h, 900f, 1700f).gameObject;
        game.inGameScoreMultText = Label("inGameScoreMultText", ui.scoreMultiBGPanel.transform, 900f, 1700f);
        Slides(ui.scoreMultiBGPanel, 1300f, 1700f, false);
        ui.scoreBGPanel = Picture("scoreBGPanel", h, 180f, 1800f).gameObject;
        // The score and distance labels sit 40 pixels above the centre of their backgrounds.
        ui.inGameScore = Label("inGameScore", ui.scoreBGPanel.transform, 180f, 1840f);
        Slides(ui.scoreBGPanel, -300f, 1800f, false);
        ui.distanceBGPanel = Picture("distanceBGPanel", h, 180f, 1700f).gameObject;
        ui.inGameDistance = Label("inGameDistance", ui.distanceBGPanel.transform, 180f, 1740f);
        Slides(ui.distanceBGPanel, -300f, 1700f, false);
        // The pause button starts above, at y = 2100.
        ui.pauseButton = Slides(Clickable("pauseButton", h, 540f, 1820f, game.PauseLevel).gameObject, 540f, 2100f, false);
        Button headstart = Clickable("headstartButton", h, 980f, 1150f, game.UseHeadStart);
        Count(headstart, 980f, 1150f);
        // The headstart button slides on its own, from 980 to 1300, the same 320-pixel offset the
        // power panel uses.
        ui.headstartButton = Slides(headstart.gameObject, 1300f, 1150f, false);
        GameObject powers = UI("powersPanel", h, 980f, 850f);
        Button slowmotion = Clickable("slowmotionButton", powers.transform, 980f, 1000f, game.UseSlowmotion);
        Count(slowmotion, 980f, 1000f);
        Button shield = Clickable("shieldButton", powers.transform, 980f, 850f, game.UseShield);
        Count(shield, 980f, 850f);
        Button doubler = Clickable("coinDoublerButton", powers.transform, 980f, 700f, game.UseCoinDoubler);
        Count(doubler, 980f, 700f);
        ui.slowmotionButton = slowmotion.gameObject;
        ui.shieldButton = shield.gameObject;
        ui.coinDoublerButton = doubler.gameObject;
        // The game controller gets the slow-motion button directly, in addition to the UI
        // manager's copy.
        game.slowMotionBoostButton = slowmotion.gameObject;
        ui.powersPanel = Slides(powers, 1300f, 850f, false);

        // The mission-complete panel is placed under the canvas, not under the in-game panel. It
        // is built at the height of its main marker (2100), with its second marker 500 pixels
        // lower.
        GameObject missionComplete = Picture("missionCompletePanel", canvas, 540f, 2100f).gameObject;
        missions.panel = missionComplete;
        missions.panelText = Label("missionCompleteText", missionComplete.transform, 540f, 2100f);
        missions.panelMainPos = UI("missionPanelMainPos", canvas, 540f, 2100f).transform;
        missions.panelLerpPos = UI("missionPanelLerpPos", canvas, 540f, 1600f).transform;
        // The word panel follows the same pattern as the mission-complete panel, but its second
        // marker is 600 pixels lower, at 1500.
        GameObject word = Picture("wordPanel", canvas, 540f, 2100f).gameObject;
        letters.wordPanel = word;
        letters.wordPanelText = Label("wordPanelText", word.transform, 540f, 2100f);
        letters.wordPanelMainPos = UI("wordPanelMainPos", canvas, 540f, 2100f).transform;
        letters.wordPanelLerpPos = UI("wordPanelLerpPos", canvas, 540f, 1500f).transform;

        GameObject pause = UI("pausePanel", canvas, 540f, 960f);
        PausePanelScript pauseScript = pause.AddComponent<PausePanelScript>();
        pauseScript.letterSystem = letters;
        pauseScript.missionManager = missions;
        pauseScript.wordText = Label("pauseWordText", pause.transform, 540f, 1500f);
        pauseScript.tick = Template("pauseTick", pause.transform);
        pauseScript.skip = Template("pauseSkip", pause.transform);
        pauseScript.dailyMissionCompleteImage = Picture("pauseDailyMissionCompleteImage", pause.transform, 900f, 1500f).gameObject;
        pauseScript.dailyMissionCompleteImage.SetActive(false);
        pauseScript.dailyMissionBonusRewardImage = Picture("pauseDailyMissionBonusRewardImage", pause.transform, 900f, 1500f).gameObject;
        // The pause rows sit at y = 1300, 1100 and 900, with a picture beside each instead of a
        // button.
        for (int i = 0; i < 3; i++)
        {
            float y = 1300f - 200f * i;
            Text text = Label("pauseMissionText" + i, pause.transform, 400f, y);
            Label("pauseMissionToGo" + i, text.transform, 400f, y - 60f);
            pauseScript.txt.Add(text);
            pauseScript.images.Add(Picture("pauseMissionImage" + i, pause.transform, 900f, y).gameObject);
        }
        ui.resume = Label("resume", Clickable("StartCountDown", pause.transform, 540f, 600f, game.StartCountDown).transform, 540f, 600f);
        Clickable("RestartLevel", pause.transform, 540f, 400f, game.RestartLevel);
        // The pause panel finishes at the centre and starts far above, at y = 3000.
        ui.pausePanel = Slides(pause, 540f, 3000f, false);
        game.pauseScreen = ui.pausePanel;
    }

    static void BuildEndPanels(GameControllerScript game, UIManager ui)
    {
        // Caption labels kept by the UI manager sit at x = 300. The value labels kept by the game
        // controller sit beside them at x = 700.
        GameObject end = UI("endScreenPanel", canvas, 540f, 960f);
        Transform e = end.transform;
        ui.highScoreTitle = Label("highScoreTitle", e, 540f, 1600f);
        game.endGameHighScore = Label("endGameHighScore", e, 540f, 1520f);
        ui.best = Label("best", e, 300f, 1400f);
        ui.score = Label("score", e, 300f, 1300f);
        game.endGameScore = Label("endGameScore", e, 700f, 1300f);
        ui.distanceTitle = Label("distanceTitle", e, 540f, 1200f);
        ui.distance = Label("distance", e, 300f, 1100f);
        game.endGameKmText = Label("endGameKmText", e, 700f, 1100f);
        ui.gold = Label("gold", e, 300f, 1000f);
        game.endGameCoinText = Label("endGameCoinText", e, 700f, 1000f);
        ui.retry = Label("retry", Clickable("Retry", e, 300f, 600f, game.Retry).transform, 300f, 600f);
        Clickable("RestartLevel", e, 780f, 600f, game.RestartLevel);
        // The end panel starts below, at y = -1500.
        ui.endScreenPanel = Slides(end, 540f, -1500f, false);
        game.endScreen = ui.endScreenPanel;

        GameObject preEnd = UI("preEndPanel", canvas, 540f, 960f);
        ui.youalmostdid = Label("youalmostdid", preEnd.transform, 540f, 1500f);
        ui.doyouwanttocont = Label("doyouwanttocont", preEnd.transform, 540f, 1400f);
        PreEndScreenTimer timer = preEnd.AddComponent<PreEndScreenTimer>();
        timer.gameController = game;
        // The timer is set to 5.
        timer.duration = 5f;
        timer.continueText = Label("continueText", preEnd.transform, 540f, 1250f);
        timer.barImage = Picture("preEndBar", preEnd.transform, 540f, 1150f).gameObject;
        Clickable("UpTimer", preEnd.transform, 540f, 600f, timer.UpTimer);
        Button useGem = Clickable("useGemButton", preEnd.transform, 300f, 900f, game.ConsumeGemAndContinue);
        ui.usegem = Label("usegem", useGem.transform, 300f, 930f);
        // This label starts with "GEM" as its text, unlike the other labels, which start empty.
        game.gemConsumptionText = Label("gemConsumptionText", useGem.transform, 300f, 870f, "GEM");
        game.useGemButton = useGem.gameObject;
        // This button passes true to WatchVideo, while the main menu's watch-video button passes
        // false.
        game.showAdButton = Clickable("showAdButton", preEnd.transform, 780f, 900f, () => game.WatchVideo(true)).gameObject;
        preEnd.SetActive(false);
        game.preEndPanel = preEnd;

        GameObject continuePanel = UI("ContinuePanel", canvas, 540f, 960f);
        ContinueLevelController counter = continuePanel.AddComponent<ContinueLevelController>();
        counter.counterText = Label("counterText", continuePanel.transform, 540f, 1000f);
        // timeCap is 0.75.
        GameObject countDown = UI("countDown", canvas, 540f, 1100f);
        CountDownScript countDownScript = countDown.AddComponent<CountDownScript>();
        countDownScript.gameController = game;
        countDownScript.timeCap = 0.75f;
        countDownScript.Image3 = Picture("Image3", countDown.transform, 540f, 1100f).gameObject;
        countDownScript.Image2 = Picture("Image2", countDown.transform, 540f, 1100f).gameObject;
        countDownScript.Image1 = Picture("Image1", countDown.transform, 540f, 1100f).gameObject;
        countDownScript.ImageGO = Picture("ImageGO", countDown.transform, 540f, 1100f).gameObject;
        foreach (GameObject image in new[] { countDownScript.Image3, countDownScript.Image2, countDownScript.Image1, countDownScript.ImageGO }) image.SetActive(false);
        game.countDownScript = countDownScript;

        // The whole high-score panel is itself the button, so a tap anywhere on it calls
        // CheckActivateEndScreenMenuUI.
        GameObject highScore = Clickable("highScorePanel", canvas, 540f, 960f, game.CheckActivateEndScreenMenuUI).gameObject;
        Label("highScoreValue", highScore.transform, 540f, 1000f);
        ui.newHighScoreText = Label("newHighScoreText", highScore.transform, 540f, 1200f);
        ui.tapToContinueText = Label("tapToContinueText", highScore.transform, 540f, 600f);
        FadeInOut tapFade = ui.tapToContinueText.gameObject.AddComponent<FadeInOut>();
        tapFade.isText = true;
        tapFade.isClickableObject = true;
        highScore.SetActive(false);
        game.highScorePanel = highScore;

        // false marks this as the in-game loading panel, while the comic scene builds its own with
        // true.
        GameObject loading = LoadingPanel(canvas, false);
        ui.loading = Label("loading", loading.transform, 540f, 1200f);
        game.loadingPanel = loading;

        GameObject blackBox = UI("blackBoxCanvas", canvas, 540f, 960f);
        Clickable("OpenBlackBox", blackBox.transform, 540f, 960f, null);
        blackBox.AddComponent<Animator>();
        blackBox.AddComponent<SpriteRenderer>();
        blackBox.AddComponent<FadeInOut>().isBlackBox = true;
        BlackBoxActivator box = blackBox.AddComponent<BlackBoxActivator>();
        box.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(box.OpenBlackBox);
        // Resources.Load returns null if no asset named "Gifts" of this type exists.
        box.currentGifts = Resources.Load<GiftScriptableObject>("Gifts");
        box.missionManager = game.missionManager;
        box.particle = UI("particle", blackBox.transform, 540f, 960f);
        box.particle.SetActive(false);
        box.giftParentObject = UI("giftParent", blackBox.transform, 540f, 700f).transform;
        box.positions = UI("giftPositions", blackBox.transform, 540f, 700f).transform;
        // The positions object gets one row holding one spot.
        UI("giftSpot", UI("giftRow", box.positions, 540f, 700f).transform, 540f, 700f);
        // The gift button has no handler. It is kept hidden, with its count label, as a template
        // for the activator.
        box.giftObject = Clickable("gift", blackBox.transform, 540f, 700f, null).gameObject;
        Label("giftCount", box.giftObject.transform, 540f, 650f);
        box.giftObject.SetActive(false);
        box.shieldSprite = new Sprite { name = "shieldGift" };
        box.slowMotionSprite = new Sprite { name = "slowMotionGift" };
        box.coinDoublerSprite = new Sprite { name = "coinDoublerGift" };
        box.coinSprite = new Sprite { name = "coinGift" };
        box.gemSprite = new Sprite { name = "gemGift" };
        blackBox.SetActive(false);
        game.blackBoxCanvas = blackBox;
        game.missionManager.blackBoxActivator = box;

        // A null parent makes the rate-us manager a root object, outside the canvas.
        GameObject rate = UI("RateUsManager", null, 0f, 0f);
        RateUsController rateUs = rate.AddComponent<RateUsController>();
        rateUs.isPersistant = true;
        rateUs.rateUsPanel = UI("rateUsPanel", rate.transform, 540f, 960f);
        rateUs.rateUsText = Label("rateUsText", rateUs.rateUsPanel.transform, 540f, 1200f);
        rateUs.rateUsTextEN = "Do you like the game? Rate us!";
        rateUs.rateUsTextTR = "Oyunu sevdin mi? Bizi değerlendir!";
        rateUs.okButtonTextEN = "OK";
        rateUs.okButtonTextTR = "TAMAM";
        rateUs.activeImage = new Sprite { name = "starOn" };
        rateUs.passiveImage = new Sprite { name = "starOff" };
        rateUs.rateButtons = UI("rateButtons", rateUs.rateUsPanel.transform, 540f, 1000f).transform;
        for (int i = 0; i < 5; i++)
        {
            // A per-iteration copy, so the five buttons at x = 300, 420, 540, 660 and 780 pass 1
            // to 5 stars.
            int stars = i + 1;
            Clickable("star" + stars, rateUs.rateButtons, 300f + 120f * i, 1000f, () => rateUs.SetStar(stars));
        }
        rateUs.okButtonText = Label("okButtonText", Clickable("RateIndex", rateUs.rateUsPanel.transform, 540f, 800f, rateUs.RateIndex).transform, 540f, 800f);
        Clickable("CloseRateUsPanel", rateUs.rateUsPanel.transform, 900f, 1400f, rateUs.CloseRateUsPanel);
        // Zero scale hides the panel visually while it stays active.
        rateUs.rateUsPanel.transform.localScale = Vector3.zero;
        new GameObject("Firebase").AddComponent<FirebaseDataController>();
    }
}
