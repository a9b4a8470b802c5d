using System.Collections.Generic;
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
        List<int> missions = Play.Missions().missionPlayerPref.selectedMissions.Select(m => m.type * 1000 + m.count).ToList();

        Play.Restart();
        GamePref pref = Play.Game().gamePref;
        Assert.Equal(3250, pref.coinCount);
        Assert.Equal(1, pref.shieldBoostCount);
        Assert.Equal(0, pref.sfxOnOff);
        Assert.Equal(word, pref.currentWord);
        Assert.Equal(missions, Play.Missions().missionPlayerPref.selectedMissions.Select(m => m.type * 1000 + m.count).ToList());
        Assert.Equal("OYNA", Play.Text("play"));
        Assert.False(GameObject.Find("MusicManager").GetComponent<AudioSource>().isPlaying);
    }
}
