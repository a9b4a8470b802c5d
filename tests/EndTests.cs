/*
 * Exercises the game's end-of-run flow through the test host: pause and the resume countdown,
 * continuing after a crash with gems or an ad, the high-score, end, black-box and rate-us panels,
 * crash-ad pacing, store purchases, free rewards, and analytics and share logging. Tests set up
 * state through Runner.Start or Play.Menu callbacks and PlayerPrefs, advance time with
 * Engine.RunFrame and RunSeconds, and read results back from objects found by name, from GamePref
 * counters, from PlayerPrefs, and from the log or the captured console.
 */
using System;
using System.IO;
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EndTests
{
    /// <summary>
    /// These helpers look their objects up on every call rather than caching them, so they keep
    /// working after a retry or restart builds new ones.
    /// </summary>
    static PlayerController P() { return Runner.Player(); }

    static GamePref Pref() { return Play.Game().gamePref; }

    static bool Shown(string name) { return GameObject.Find(name) != null; }

    /// <summary>Crashes and lets the pre-end timer run out.</summary>
    static void CrashAndWait(Host host)
    {
        Runner.Crash(host);
        Engine.RunSeconds(6f);
    }

    [Fact]
    public void PauseShowsMissionsAndWordAndEveryResumeCountsDown()
    {
        Host host = Runner.Start(obstacles: false);
        Runner.Play(host, 1f);
        // The test pauses twice, to show that every resume, not just the first, runs the full
        // countdown.
        for (int pause = 0; pause < 2; pause++)
        {
            Assert.True(host.Click("pauseButton"));
            Engine.RunSeconds(1f);
            Assert.False(P().isPlaying);
            Assert.Equal(Play.Missions().missionPlayerPref.selectedMissions[0].updatedMissionDescription, Play.Text("pauseMissionText0"));
            Assert.Equal(Pref().currentWord, Play.Text("pauseWordText"));
            float z = P().transform.position.z;
            Assert.True(host.Click("StartCountDown"));
            foreach (string image in new[] { "Image3", "Image2", "Image1", "ImageGO" })
            {
                // Each image is given up to 90 frames to appear, in the order 3, 2, 1, GO, and the
                // assertion names the image and pause round that failed.
                for (int frame = 0; frame < 90 && !Shown(image); frame++) Engine.RunFrame();
                Assert.True(Shown(image), image + " on pause " + pause);
            }
            Engine.RunSeconds(1f);
            Assert.Equal("3", Play.Text("counterText"));
            Assert.False(P().isPlaying);
            // A precision of 0 compares the two z values rounded to whole units, so the player
            // must not have moved during the countdown.
            Assert.Equal(z, P().transform.position.z, 0);
            Engine.RunSeconds(4.5f);
            Assert.True(P().isPlaying);
            Runner.Play(host, 1f);
            // After the countdown, one second of play must carry the player more than 10 units
            // past where the pause began.
            Assert.True(P().transform.position.z > z + 10f);
        }
    }

    [Fact]
    public void ACrashOffersGemsAtRisingCostsAndRefusesThemWhenShort()
    {
        // Nine gems is exactly 1 + 3 + 5, so the three continues spend every gem and the fourth
        // crash shows the next cost, 7, on a button that cannot be clicked.
        Host host = Runner.Start(pref => pref.gemCount = 9, obstacles: false);
        Runner.Crash(host);
        Assert.True(Shown("preEndPanel"));
        Assert.NotEqual("", Play.Text("continueText"));
        Engine.RunSeconds(1f);
        Assert.True(GameObject.Find("preEndBar").GetComponent<Image>().fillAmount > 0.1f);
        foreach (int cost in new[] { 1, 3, 5 })
        {
            Assert.Equal(cost + " GEM", Play.Text("gemConsumptionText"));
            Assert.True(host.Click("useGemButton"));
            Assert.True(P().isPlaying);
            Assert.False(Shown("preEndPanel"));
            Runner.Crash(host);
        }
        Assert.Equal(0, Pref().gemCount);
        Assert.Equal("7 GEM", Play.Text("gemConsumptionText"));
        Assert.NotNull(Host.Unclickable("useGemButton"));
    }

    [Fact]
    public void AnAdContinuesOnceAScene()
    {
        Host host = Runner.Start(obstacles: false);
        Runner.Crash(host);
        // With no gems the gem continue is refused. The ad continue works once, sets adWatched,
        // and is unclickable after the next crash.
        Assert.NotNull(Host.Unclickable("useGemButton"));
        Assert.True(host.Click("showAdButton"));
        Assert.True(P().isPlaying);
        Assert.True(Play.Game().adWatched);
        Runner.Crash(host);
        Assert.NotNull(Host.Unclickable("showAdButton"));
    }

    [Theory]
    [InlineData(ShowResult.Skipped, 0f)]
    [InlineData(ShowResult.Failed, 6f)]
    public void ASkippedContinueAdEndsTheRunAndAFailedOneLeavesItToTheTimer(ShowResult result, float wait)
    {
        Host host = Runner.Start(obstacles: false);
        Runner.Crash(host);
        // The ad result is set before the click. Skipped ends the run at once, so a wait of 0
        // already finds the panel gone. Failed leaves the panel up until the 6-second wait lets
        // its timer end the run.
        Advertisement.nextResult = result;
        Assert.True(host.Click("showAdButton"));
        Assert.False(P().isPlaying);
        Assert.Equal(wait > 0f, Shown("preEndPanel"));
        Engine.RunSeconds(wait);
        Assert.False(Shown("preEndPanel"));
        // Which panel appears depends on whether the run's score beat the stored best.
        Assert.True(Shown("highScorePanel") || Shown("endScreenPanel"));
    }

    [Fact]
    public void TheTimerEndsTheRunWithANewBestFirstAndBanksTheCoins()
    {
        // The run starts with 10 coins in the save, so banking the single coin shown on the end
        // screen must bring the total to 11.
        Host host = Runner.Start(pref => pref.coinCount = 10, obstacles: false);
        Runner.Ahead(Runner.Make(100), 4f, 0);
        Runner.Ahead(Runner.Pickup(101), 6f, 0);
        Runner.Play(host, 2f);
        Assert.True(P().gotMagnet);
        CrashAndWait(host);
        int score = (int)P().playerScore;
        Assert.True(Shown("highScorePanel"));
        // BoostImage must stay off the screen text both on the high-score panel and after moving
        // on to the end screen.
        Assert.DoesNotContain("BoostImage", Host.ScreenText());
        Assert.Equal(score.ToString(), Play.Text("highScoreValue"));
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
        Assert.True(host.Click("highScorePanel"));
        Engine.RunSeconds(1f);
        Assert.Equal(score.ToString(), Play.Text("endGameScore"));
        Assert.Equal(score.ToString(), Play.Text("endGameHighScore"));
        Assert.Equal(((int)P().km).ToString(), Play.Text("endGameKmText"));
        Assert.Equal("1", Play.Text("endGameCoinText"));
        Assert.Equal(11, Pref().coinCount);
        Assert.DoesNotContain("BoostImage", Host.ScreenText());
    }

    [Fact]
    public void ARunBelowTheBestGoesStraightToTheEndScreen()
    {
        // A stored best of 100000 cannot be beaten in this short run, so the end screen comes
        // straight up and HighScore is left as it was.
        Host host = Runner.Start(obstacles: false, setup: () => PlayerPrefs.SetInt("HighScore", 100000));
        CrashAndWait(host);
        Assert.False(Shown("highScorePanel"));
        Assert.Null(Host.Unclickable("Retry"));
        Assert.Equal(100000, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void ABlackBoxOpensAGiftThatIsSavedAndLeadsToTheEndScreen()
    {
        Host host = Runner.Start(pref => pref.gemCount = 0, obstacles: false, setup: () => PlayerPrefs.SetInt("HighScore", 100000));
        // The gift table is replaced by one pack of 3 gems and the gem count starts at 0, so
        // exactly 3 gems after opening proves the gift was granted. Play.Restart then checks that
        // it was saved.
        Play.Game().blackBoxCanvas.GetComponent<BlackBoxActivator>().currentGifts.allGifts =
            new[] { new GiftPack { giftPacks = new[] { new Gift { giftName = "Gem", giftCount = 3 } } } };
        Runner.Ahead(Runner.Paths().poolManager.BlackBox, 4f, 0);
        Runner.Play(host, 1f);
        Assert.True(P().gotBlackBox);
        CrashAndWait(host);
        Assert.Null(Host.Unclickable("OpenBlackBox"));
        Assert.True(host.Click("OpenBlackBox"));
        Engine.RunSeconds(1.2f);
        Assert.Equal(3, Pref().gemCount);
        Assert.Equal("3", Play.Text("giftCount"));
        Assert.True(host.Click("gift(Clone)"));
        Engine.RunSeconds(2f);
        Assert.False(Shown("blackBoxCanvas"));
        Assert.Null(Host.Unclickable("Retry"));
        Play.Restart();
        Assert.Equal(3, Pref().gemCount);
    }

    /// <summary>
    /// Each row names the one counter a gift should raise. "Empty" raises none, leaves the first
    /// gift child inactive, and is the only case that reaches endScreenPanel after 2 seconds.
    /// </summary>
    [Theory]
    [InlineData("Shield", 1, 1, 0, 0, 0, 0)]
    [InlineData("Slow Motion", 1, 0, 1, 0, 0, 0)]
    [InlineData("Coin Doubler", 1, 0, 0, 1, 0, 0)]
    [InlineData("Coins", 500, 0, 0, 0, 500, 0)]
    [InlineData("Gem", 3, 0, 0, 0, 0, 3)]
    [InlineData("Empty", 0, 0, 0, 0, 0, 0)]
    public void EachGiftKindGrantsItsReward(string gift, int count, int shields, int slowMotions, int doublers, int coins, int gems)
    {
        Play.Menu();
        GameControllerScript game = Play.Game();
        game.blackBoxCanvas.SetActive(true);
        BlackBoxActivator box = game.blackBoxCanvas.GetComponent<BlackBoxActivator>();
        box.currentGifts.allGifts = new[] { new GiftPack { giftPacks = new[] { new Gift { giftName = gift, giftCount = count } } } };
        box.OpenBlackBox();
        Assert.Equal(shields, Pref().shieldBoostCount);
        Assert.Equal(slowMotions, Pref().slowMotionBoostCount);
        Assert.Equal(doublers, Pref().coinBoostCount);
        Assert.Equal(coins, Pref().coinCount);
        Assert.Equal(gems, Pref().gemCount);
        Assert.Equal(gift != "Empty", box.giftParentObject.GetChild(0).gameObject.activeSelf);
        Engine.RunSeconds(2f);
        Assert.Equal(gift == "Empty", Shown("endScreenPanel"));
    }

    [Fact]
    public void TheEndScreenSlidesBackToItsOwnStartMarker()
    {
        Host host = Runner.Start(obstacles: false, setup: () => PlayerPrefs.SetInt("HighScore", 100000));
        CrashAndWait(host);
        GameObject end = GameObject.Find("endScreenPanel");
        Play.Game().UIManager.DeactivateEndScreenMenuUI();
        Engine.RunSeconds(1f);
        Assert.False(end.activeSelf);
        // The panel must end at the x and y of its own UIPositionsScript start marker after
        // sliding out.
        Vector3 start = end.GetComponent<UIPositionsScript>().startPosition.transform.position;
        Assert.Equal(start.x, end.transform.position.x);
        Assert.Equal(start.y, end.transform.position.y);
    }

    [Fact]
    public void RetryStartsTheNextRunAtOnceAndRestartGoesToTheMenu()
    {
        Host host = Runner.Start(obstacles: false);
        CrashAndWait(host);
        // A fresh best score opens highScorePanel first, so it is clicked through only when shown.
        if (Shown("highScorePanel")) host.Click("highScorePanel");
        Engine.RunSeconds(1f);
        Assert.True(host.Click("Retry"));
        Assert.Equal("LOADING...", Play.Text("loadingText"));
        // The 3.5 and 1.5 seconds together cover the loading screen and the countdown. After that
        // the player runs with no menu, and RestartLevel later returns to a menu whose playButton
        // can be clicked.
        Engine.RunSeconds(3.5f);
        Engine.RunSeconds(1.5f);
        Assert.True(P().enabled && P().isPlaying);
        Assert.Null(GameObject.Find("playButton"));
        CrashAndWait(host);
        if (Shown("highScorePanel")) host.Click("highScorePanel");
        Engine.RunSeconds(1f);
        Assert.True(host.Click("RestartLevel"));
        Engine.RunSeconds(5f);
        Assert.False(P().enabled);
        Assert.Null(Host.Unclickable("playButton"));
    }

    /// <summary>
    /// Each row pins one point of the pacing: the call always raises AdCount by one, and an ad is
    /// shown at counts 15, 60 and 63 but not at 10, 16 or 62.
    /// </summary>
    [Theory]
    [InlineData(10, false, 11)]
    [InlineData(15, true, 16)]
    [InlineData(16, false, 17)]
    [InlineData(60, true, 61)]
    [InlineData(62, false, 63)]
    [InlineData(63, true, 64)]
    public void CrashAdsArePacedByCount(int count, bool shown, int next)
    {
        Play.Menu(setup: () => PlayerPrefs.SetInt("AdCount", count));
        UnityAdsInitializer ads = Play.Game().GetComponent<UnityAdsInitializer>();
        Play.Game().SetCrashAd();
        Assert.Equal(shown, ads.isAdv);
        Assert.Equal(next, PlayerPrefs.GetInt("AdCount"));
    }

    [Fact]
    public void NoAdsFreezesTheCrashAdCount()
    {
        // With NoAds set to 1, no ad is shown and AdCount stays at 15 instead of moving to 16.
        Play.Menu(setup: () => { PlayerPrefs.SetInt("AdCount", 15); PlayerPrefs.SetInt("NoAds", 1); });
        Play.Game().SetCrashAd();
        Assert.False(Play.Game().GetComponent<UnityAdsInitializer>().isAdv);
        Assert.Equal(15, PlayerPrefs.GetInt("AdCount"));
    }

    /// <summary>
    /// With no CompleteNextPurchaseForTest call, both purchases fail and grant nothing, and Restore
    /// is refused; both outcomes are read from the log.
    /// </summary>
    [Fact]
    public void AStorePurchaseAnswersUnpaidAndRestoreIsRefusedHere()
    {
        Host host = Play.Menu();
        host.Click("shopButton");
        host.Click("buttons2");
        Assert.True(host.Click("BuyConsumable6"));
        Assert.True(host.Click("BuyConsumable1"));
        Assert.Equal(0, Pref().coinCount + Pref().gemCount + Pref().shieldBoostCount);
        host.Click("BackToMainMenuFromStore");
        host.Click("settingsButton");
        Engine.RunSeconds(1f);
        Assert.True(host.Click("RestorePurchases"));
        string log = Play.Log(Application.persistentDataPath);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.wanderer.packages1'", log);
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform.", log);
    }

    /// <summary>
    /// Products 1 to 5 give coins only, and 6 to 10 are bundles. Products 7 to 10 also set NoAds;
    /// for example, product 9 gives 15000 coins, 45 gems, 5 shields and NoAds 1.
    /// </summary>
    [Theory]
    [InlineData(1, 7500, 0, 0, 0)]
    [InlineData(2, 45000, 0, 0, 0)]
    [InlineData(3, 90000, 0, 0, 0)]
    [InlineData(4, 300000, 0, 0, 0)]
    [InlineData(5, 750000, 0, 0, 0)]
    [InlineData(6, 5000, 50, 10, 0)]
    [InlineData(7, 10000, 50, 2, 1)]
    [InlineData(8, 15000, 50, 5, 1)]
    [InlineData(9, 15000, 45, 5, 1)]
    [InlineData(10, 50000, 500, 10, 1)]
    public void ACompletedPurchaseGrantsItsProduct(int product, int coins, int gems, int shields, int noAds)
    {
        Host host = Play.Menu();
        host.Click("shopButton");
        host.Click("buttons2");
        UnityPurchasing.CompleteNextPurchaseForTest();
        Assert.True(host.Click("BuyConsumable" + product));
        Assert.Equal(coins, Pref().coinCount);
        Assert.Equal(gems, Pref().gemCount);
        Assert.Equal(shields, Pref().shieldBoostCount);
        Assert.Equal(noAds, PlayerPrefs.GetInt("NoAds"));
        // The second click has no completion queued, so the coin count must not grow. Only the one
        // marked purchase completes.
        Assert.True(host.Click("BuyConsumable" + product));
        Assert.Equal(coins, Pref().coinCount);
    }

    [Fact]
    public void FreeRewardsGiveCoinsAndAGemAndAreKept()
    {
        Host host = Play.Menu();
        // The video reward gives 1 gem and hides its button by the next frame. The like and the
        // coin ad add 500 coins each, making 1000, and Play.Restart shows all of it, including
        // facebookLiked, was saved.
        Assert.True(host.Click("watchVideoButton"));
        Assert.Equal(1, Pref().gemCount);
        Engine.RunFrame();
        Assert.False(Shown("watchVideoButton"));
        host.Click("shopButton");
        host.Click("buttons2");
        Assert.True(host.Click("facebookLikeButton"));
        Assert.Equal(500, Pref().coinCount);
        Assert.False(Shown("facebookLikeButton"));
        Assert.True(host.Click("ShowAdForCoin"));
        Assert.Equal(1000, Pref().coinCount);
        Engine.RunSeconds(1f);
        Assert.Equal("1000", Play.Text("coinText"));
        Play.Restart();
        Assert.Equal(1000, Pref().coinCount);
        Assert.Equal(1, Pref().gemCount);
        Assert.True(Pref().facebookLiked);
    }

    [Theory]
    [InlineData(3, false)]
    [InlineData(5, true)]
    public void RateUsOpensAfter600SecondsAndFiveStarsOpenTheStorePage(int stars, bool opensPage)
    {
        // The console is captured because the store-page URL is only seen as a printed
        // Application.OpenURL line; it is restored in finally.
        StringWriter console = new StringWriter();
        TextWriter before = Console.Out;
        Console.SetOut(console);
        try
        {
            // A TotalTime of 700 is over the 600-second threshold, so rate-us opens at the end and
            // freezes timeScale at 0. Three stars only record RateUs, while five stars also open
            // the page; either way the panel closes and time resumes.
            Host host = Runner.Start(obstacles: false, setup: () => PlayerPrefs.SetFloat("TotalTime", 700f));
            CrashAndWait(host);
            if (Shown("highScorePanel")) host.Click("highScorePanel");
            Engine.RunSeconds(1f);
            Assert.Equal(0f, Time.timeScale);
            Assert.Null(Host.Unclickable("RateIndex"));
            Assert.True(host.Click("star" + stars));
            Assert.True(host.Click("RateIndex"));
            Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
            Assert.Equal(opensPage, console.ToString().Contains("Application.OpenURL: http://play.google.com/store/apps/details?id=" + Application.identifier));
            Engine.RunSeconds(0.5f);
            Assert.Equal(1f, Time.timeScale);
            Assert.NotNull(Host.Unclickable("RateIndex"));
        }
        finally { Console.SetOut(before); }
    }

    [Fact]
    public void RateUsStaysClosedUnder600Seconds()
    {
        // At 500 seconds the panel stays closed and timeScale stays 1, while the run's time is
        // still added to TotalTime.
        Host host = Runner.Start(obstacles: false, setup: () => PlayerPrefs.SetFloat("TotalTime", 500f));
        CrashAndWait(host);
        if (Shown("highScorePanel")) host.Click("highScorePanel");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Host.Unclickable("RateIndex"));
        Assert.True(PlayerPrefs.GetFloat("TotalTime") > 500f);
    }

    [Fact]
    public void AnalyticsEventsAndTheSceneNameReachTheStandInAndTheLog()
    {
        // loggedEvents is static and keeps events from earlier tests, so it is cleared before the
        // menu loads.
        FirebaseAnalytics.loggedEvents.Clear();
        Host host = Play.Menu(pref => pref.coinCount = 5000);
        host.Click("shopButton");
        host.Click("BuyShield");
        var scene = FirebaseAnalytics.loggedEvents.First(e => e.name == "Scene");
        Assert.Equal("Scene name=GameScene", scene.parameters.Single().ToString());
        Assert.Contains(FirebaseAnalytics.loggedEvents, e => e.name == "Buy shield");
        // A direct SendMultipleData call must log an event carrying both parameters and write them
        // into the log as name=value pairs.
        GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendMultipleData("Run", new[] { new Parameter("score", 10L), new Parameter("place", "Ghetto") });
        Assert.Equal(2, FirebaseAnalytics.loggedEvents.Last().parameters.Length);
        string log = Play.Log(Application.persistentDataPath);
        Assert.Contains("SendStringData: Scene - Scene name - GameScene", log);
        Assert.Contains("SendData: Buy shield", log);
        Assert.Contains("SendMultipleData: Run - score=10, place=Ghetto", log);
    }

    [Fact]
    public void ShareAnswersNotAvailableAndTheLeaderboardPrintsItsLine()
    {
        // The leaderboard call is seen only as a console line, so output is captured here and
        // restored in finally.
        StringWriter console = new StringWriter();
        TextWriter before = Console.Out;
        Console.SetOut(console);
        try
        {
            Host host = Play.Menu();
            host.Click("settingsButton");
            Engine.RunSeconds(1f);
            Assert.True(host.Click("Share"));
            Assert.True(host.Click("ShowGameCenter"));
            Assert.Contains("error:sharing is not available here", Play.Log(Application.persistentDataPath));
            Assert.Contains("Social.ShowLeaderboardUI", console.ToString());
        }
        finally { Console.SetOut(before); }
    }
}
