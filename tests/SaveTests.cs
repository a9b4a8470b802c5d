/*
 * Checks what survives a restart: coins, a bought shield, the sound setting, language, current
 * word and missions changed through the menus. It also checks that truncated save files, or a
 * month-first login string read under a German culture, still leave a playable menu.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void QuittingSavesCoinsBoostsMissionsWordAndSettingsForTheNextStart()
    {
        Host host = Play.Menu(pref => pref.coinCount = 5000);
        host.Click("shopButton");
        host.Click("BuyShield");
        host.Click("BackToMainMenuFromStore");
        host.Click("settingsButton");
        Engine.RunSeconds(1f);
        host.Click("NextLanguage");
        host.Click("musicButtonImage");
        string word = Play.Game().gamePref.currentWord;
        // Each mission is packed into one int, type times 1000 plus count, so the two lists
        // compare by value; this holds while counts stay under 1000.
        List<int> missions = Play.Missions().missionPlayerPref.selectedMissions.Select(m => m.type * 1000 + m.count).ToList();

        Play.Restart();
        GamePref pref = Play.Game().gamePref;
        // 5000 coins less the 1750 shield price, the cost StoreTests reads from shieldCostText,
        // leaves 3250.
        Assert.Equal(3250, pref.coinCount);
        Assert.Equal(1, pref.shieldBoostCount);
        Assert.Equal(0, pref.sfxOnOff);
        Assert.Equal(word, pref.currentWord);
        Assert.Equal(missions, Play.Missions().missionPlayerPref.selectedMissions.Select(m => m.type * 1000 + m.count).ToList());
        Assert.Equal("OYNA", Play.Text("play"));
        Assert.False(GameObject.Find("MusicManager").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AnUnreadableSaveStartsAfreshAndADateFromAnotherRegionKeepsTheProgress()
    {
        Play.FreshSave();
        PlayerPrefs.SetInt("ShowComic", 1);
        // Both files stop mid-JSON, so neither can be parsed, and the asserts then expect default
        // values such as a 10 second magnet and three missions.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "GamePref.dat"), "{\"coinCount\": 12");
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Missions.dat"), "{\"selectedMissions\": [");
        Play.Start(1);
        Engine.RunSeconds(1f);
        Assert.Null(Host.Unclickable("playButton"));
        Assert.Equal(10f, Play.Game().gamePref.magnetBoostDuration);
        Assert.Equal(3, Play.Missions().missionPlayerPref.selectedMissions.Count);

        // The culture is saved and put back in finally, so later tests keep their own number and
        // date formats.
        CultureInfo before = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Play.Menu(pref => { pref.coinCount = 4321; pref.lastLogin = "12/31/2026 16:00:00"; });
            Assert.Null(Host.Unclickable("playButton"));
            Assert.Equal(4321, Play.Game().gamePref.coinCount);
        }
        finally { CultureInfo.CurrentCulture = before; }
    }
}
