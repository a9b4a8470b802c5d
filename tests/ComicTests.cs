/*
 * Drives the comic scene, build index 2, through the test host and checks four things: paging to
 * page twelve and then into scene 1, the skip path's loading percentage, which text group the
 * press count shows, and the choice of Turkish or English text. Each test calls Play.FreshSave
 * before starting the scene, and the comic is read back through the ComicSceneManager component
 * and the Text objects found by name.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ComicTests
{
    static ComicSceneManager Comic() { return GameObject.Find("ComicSceneManager").GetComponent<ComicSceneManager>(); }

    static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    [Fact]
    public void NextPagesThroughTwelvePagesThenLoadsTheGame()
    {
        Play.FreshSave();
        Host host = Play.Start(2);
        Engine.RunSeconds(0.5f);
        // Each click must make nextButton unclickable until the 2-second wait ends, and it must
        // advance comicIndex to that page. Pages run 2 to 12, so eleven clicks happen here.
        for (int page = 2; page <= 12; page++)
        {
            Assert.True(host.Click("nextButton"));
            Assert.NotNull(Host.Unclickable("nextButton"));
            Engine.RunSeconds(2f);
            Assert.Equal(page, Comic().comicIndex);
        }
        // On the last page skipButton is gone, and one more click shows loadingPanel and reaches
        // scene 1 within 3.1 seconds.
        Assert.Null(GameObject.Find("skipButton"));
        Assert.True(host.Click("nextButton"));
        Assert.NotNull(GameObject.Find("loadingPanel"));
        Engine.RunSeconds(3.1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SkipShowsTheLoadingPercentUpToAHundredBeforeTheGame()
    {
        Play.FreshSave();
        Host host = Play.Start(2);
        Engine.RunSeconds(0.5f);
        Assert.True(host.Click("skipButton"));
        Assert.Equal("LOADING...", TextOf("loadingText"));
        Text timer = GameObject.Find("timerText").GetComponent<Text>();
        // The timer reads as "%" followed by a number, and TrimStart strips the sign before
        // parsing. The 600-frame cap makes a load that never finishes fail this test rather than
        // hang it.
        List<int> percents = new List<int> { int.Parse(timer.text.TrimStart('%')) };
        while (SceneManager.GetActiveScene().buildIndex != 1 && percents.Count < 600)
        {
            Engine.RunFrame();
            percents.Add(int.Parse(timer.text.TrimStart('%')));
        }
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, percents[0]);
        Assert.Equal(100, percents[percents.Count - 1]);
        for (int i = 1; i < percents.Count; i++) Assert.True(percents[i] >= percents[i - 1]);
    }

    /// <summary>
    /// A group of -1 means no comicText is visible. For example, 4 presses leave comicText1 at
    /// alpha 1 and the other eight at 0.
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, -1)]
    [InlineData(3, -1)]
    [InlineData(4, 1)]
    [InlineData(11, 8)]
    [InlineData(12, -1)]
    public void ThePressCountPicksTheTextGroupShown(int presses, int group)
    {
        Play.FreshSave();
        Play.Start(2);
        Comic().comicIndexText = presses;
        Engine.RunSeconds(1f);
        for (int i = 0; i < 9; i++)
            Assert.Equal(i == group ? 1f : 0f, GameObject.Find("comicText" + i).GetComponent<Text>().color.a);
    }

    [Theory]
    [InlineData("TR", "en-US", true)]
    [InlineData("", "tr-TR", true)]
    [InlineData("ENG", "tr-TR", false)]
    [InlineData("", "en-US", false)]
    public void TurkishTextsFollowTheSavedOrSystemLanguage(string saved, string system, bool turkish)
    {
        // CurrentUICulture is process-wide, so it is put back in finally to keep other tests from
        // inheriting the Turkish culture.
        CultureInfo before = CultureInfo.CurrentUICulture;
        try
        {
            Play.FreshSave();
            CultureInfo.CurrentUICulture = new CultureInfo(system);
            PlayerPrefs.SetString("CurrentLanguage", saved);
            Host host = Play.Start(2);
            Engine.RunSeconds(0.5f);
            Assert.Equal(turkish ? "Uzun zaman önce, eski bir krallığın kıyısında bir gezgin yaşardı." : "Long ago, a wanderer lived at the edge of an old kingdom.", TextOf("comicText0"));
            host.Click("skipButton");
            Assert.Equal(turkish ? "YÜKLENİYOR..." : "LOADING...", TextOf("loadingText"));
        }
        finally { CultureInfo.CurrentUICulture = before; }
    }
}
