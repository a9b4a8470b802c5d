/*
 * Checks two launches from build index 0 on a fresh save: the first opens scene 2 and stores
 * ShowComic as 1, and the next, with that flag kept, opens scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchOpensTheComicAndLaterLaunchesTheGame()
    {
        Play.FreshSave();
        Play.Start(0);
        // The scene switch must fall between 1.9 s and 2.1 s after the start.
        Engine.RunSeconds(1.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.RunSeconds(0.2f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("ShowComic"));

        Play.Start(0);
        Engine.RunSeconds(2.1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
