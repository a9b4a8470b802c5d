using System.IO;
using UnityEngine;
using Xunit;

public class RunTests
{
    static Host StartRun()
    {
        Host host = Play.Menu();
        PlayerPrefs.SetInt("TutorialIsActive", 1);
        host = Play.Restart();
        Assert.True(host.Click("playButton"));
        return host;
    }

    [Fact]
    public void ARunCountsUpAndTheTrackKeepsComing()
    {
        Host host = StartRun();
        Runner.Play(host, 60f);
        PlayerController player = Runner.Player();
        Assert.True(player.isPlaying, "wall " + player.wallCrashed + " sel " + player.positionSelector + " at " + player.transform.position + " fly " + player.playerFlying + " min " + player.minPos + " max " + player.maxPos + " v " + player.velocity + " " + File.ReadAllText(Path.Combine(Application.persistentDataPath, "Player.log")).Replace("Disable Input: False\n", ""));
    }
}
