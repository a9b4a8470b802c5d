/*
 * Drives the main menu through the Host and checks what the UI text, the music source and the
 * saved PlayerPrefs show afterwards. Click presses each named control in turn and fails with that
 * control's name if a press is refused. After each press it runs one second of play, so every
 * assertion after Click sees the state one second after the last press. Several tests call
 * Play.Restart and then assert again, so a setting only counts as saved if it survives that
 * restart.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// GameObject.Find only sees active objects, so if MusicManager is inactive or absent this
    /// throws on the null result instead of returning false.
    /// </summary>
    static bool MusicPlaying() { return GameObject.Find("MusicManager").GetComponent<AudioSource>().isPlaying; }

    static void Click(Host host, params string[] names)
    {
        foreach (string name in names)
        {
            Assert.True(host.Click(name), name);
            Engine.RunSeconds(1f);
        }
    }

    [Fact]
    public void TheMainMenuSlidesItsButtonsOnScreenWithMusic()
    {
        Play.Menu();
        foreach (string name in new[] { "playButton", "shopButton", "settingsButton", "missionsButton", "comicsButton" })
            Assert.Null(Host.Unclickable(name));
        Assert.Equal("PLAY", Play.Text("play"));
        Assert.Equal("SHOP", Play.Text("shop"));
        Assert.True(MusicPlaying());
    }

    [Fact]
    public void TheLanguageArrowsWrapAroundAndSwitchEveryLabelAndAreSaved()
    {
        Host host = Play.Menu();
        // The first selected mission's English text is kept so that both languages can be compared
        // against it later.
        string englishMission = Play.Missions().missionPlayerPref.selectedMissions[0].updatedMissionDescription;
        Click(host, "settingsButton", "NextLanguage");
        Assert.Equal("TÜRKÇE", Play.Text("languageButtonText"));
        Assert.Equal("flagTR", GameObject.Find("languageFlagImage").GetComponent<Image>().sprite.name);
        Assert.Equal("OYNA", Play.Game().UIManager.play.text);
        Assert.Equal("MÜZİK AÇIK", Play.Text("musicButtonText"));
        // The Turkish skip label carries the price after a line break, the same 200 coins a skip
        // costs in the missions test below.
        Assert.Equal("GEÇ\n 200", Play.Game().UIManager.skipButtonsTexts[0].text);
        string turkishMission = Play.Missions().missionPlayerPref.selectedMissions[0].updatedMissionDescription;
        Assert.NotEqual(englishMission, turkishMission);
        Assert.Equal("TR", PlayerPrefs.GetString("CurrentLanguage"));

        // After the restart the menu must already open in Turkish and the mission text must still
        // be the Turkish one, which shows the choice was saved.
        host = Play.Restart();
        Assert.Equal("OYNA", Play.Text("play"));
        Assert.Equal(turkishMission, Play.Missions().missionPlayerPref.selectedMissions[0].updatedMissionDescription);
        Click(host, "settingsButton", "PreviousLanguage");
        Assert.Equal("ENGLISH", Play.Text("languageButtonText"));
        Assert.Equal("flagENG", GameObject.Find("languageFlagImage").GetComponent<Image>().sprite.name);
        Assert.Equal("PLAY", Play.Game().UIManager.play.text);
        // Switching back must restore exactly the captured English text, and the saved code
        // returns from TR to ENG.
        Assert.Equal(englishMission, Play.Missions().missionPlayerPref.selectedMissions[0].updatedMissionDescription);
        Assert.Equal("ENG", PlayerPrefs.GetString("CurrentLanguage"));
    }

    [Fact]
    public void MusicAndEffectTogglesChangeTheirLabelsAndAreSavedAcrossARestart()
    {
        Host host = Play.Menu();
        // Opens settings, then turns music off and effects off with one press each.
        Click(host, "settingsButton", "musicButtonImage", "soundButtonImage");
        Assert.False(MusicPlaying());
        Assert.Equal("MUSIC OFF", Play.Text("musicButtonText"));
        Assert.Equal("SFX OFF", Play.Text("soundButtonText"));
        // Leaving settings must make the play button usable again.
        Click(host, "ShowMenuFromSettings");
        Assert.Null(Host.Unclickable("playButton"));

        host = Play.Restart();
        // Both settings stay off after the restart: no music plays and SoundManager.isSoundActive
        // is false. One more music press turns the music back on and restores the MUSIC ON label.
        Assert.False(MusicPlaying());
        Assert.False(GameObject.Find("SoundManager").GetComponent<SoundManager>().isSoundActive);
        Click(host, "settingsButton", "musicButtonImage");
        Assert.True(MusicPlaying());
        Assert.Equal("MUSIC ON", Play.Text("musicButtonText"));
    }

    [Fact]
    public void TheCreditsScrollUpAndLoopBackUntilClosed()
    {
        Host host = Play.Menu();
        Click(host, "settingsButton", "ShowCreditsPanel");
        // Opening the credits deactivates mainPanel, so Find no longer returns it.
        Assert.Null(GameObject.Find("mainPanel"));
        Transform credits = GameObject.Find("creditText").transform;
        // Tracks the previous and the highest y of the credit text, and any frame where y drops
        // counts as a loop back.
        float last = credits.position.y, highest = last;
        bool loopedBack = false;
        for (int frame = 0; frame < 600; frame++)
        {
            Engine.RunFrame();
            if (credits.position.y < last) loopedBack = true;
            highest = System.Math.Max(highest, credits.position.y);
            last = credits.position.y;
        }
        // Over 600 frames the text must climb above 1920 and also drop back at least once.
        Assert.True(highest > 1920f);
        Assert.True(loopedBack);
        Click(host, "CloseCreditsPanel");
        Assert.Null(GameObject.Find("creditsPanel"));
        Assert.NotNull(GameObject.Find("mainPanel"));
    }

    [Fact]
    public void TheMissionsPanelShowsThreeMissionsAndASkipCostsTwoHundredCoins()
    {
        // 1000 coins leave enough for one skip, and the skip brings the count to 1000 - 200 = 800.
        Host host = Play.Menu(pref => pref.coinCount = 1000);
        Click(host, "missionsButton");
        List<MissionScript> selected = Play.Missions().missionPlayerPref.selectedMissions;
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(selected[i].updatedMissionDescription, Play.Text("missionText" + i));
            // Each row shows the mission's parameter followed by "to go", so a parameter of 5
            // reads "5 to go".
            Assert.Equal(selected[i].parameter + " to go", Play.Text("missionToGo" + i));
        }
        Assert.Equal("x1", Play.Text("missionlevel"));
        Assert.NotEqual("", Play.Text("WordText"));
        MissionScript skipped = selected[1];
        Click(host, "SkipMissionButton1");
        Assert.Equal(800, Play.Game().gamePref.coinCount);
        // selected is the live list, so after the skip its slot 1 must hold a different
        // MissionScript, and row 1 must show that new mission's text.
        Assert.NotSame(skipped, selected[1]);
        Assert.Equal(selected[1].updatedMissionDescription, Play.Text("missionText1"));
        // The row's skip button is no longer active, and the skipped mission is gone from the
        // whole list.
        Assert.Null(GameObject.Find("SkipMissionButton1"));
        Assert.DoesNotContain(skipped, selected);
    }

    [Fact]
    public void ASkipIsRefusedUnderTwoHundredCoins()
    {
        // 199 is one coin short of the 200 cost. The Host accepts the press, but neither the first
        // mission nor the coin count may change.
        Host host = Play.Menu(pref => pref.coinCount = 199);
        Click(host, "missionsButton");
        MissionScript first = Play.Missions().missionPlayerPref.selectedMissions[0];
        Click(host, "SkipMissionButton0");
        Assert.Same(first, Play.Missions().missionPlayerPref.selectedMissions[0]);
        Assert.Equal(199, Play.Game().gamePref.coinCount);
    }
}
