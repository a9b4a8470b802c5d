/*
 * Plays the store from the menu and checks prices, coin deductions, upgrade levels, tab switching
 * and mission counting against the saved prefs and the shown texts. The saved coin count changes
 * at once while coinText counts down by frames, so some tests wait before reading the text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
    static GamePref Pref() { return Play.Game().gamePref; }

    [Fact]
    public void BuyingAShieldAndAnUpgradeCountsTheCoinsDownAndTabsSwitchPanels()
    {
        Host host = Play.Menu(pref => pref.coinCount = 200000);
        Assert.True(host.Click("shopButton"));
        Assert.Equal("200000", Play.Text("coinText"));
        Assert.Equal("1750", Play.Text("shieldCostText"));
        Assert.True(host.Click("BuyShield"));
        // 200000 less the 1750 shield price; waiting one second lets the animated counter reach
        // it.
        Engine.RunSeconds(1f);
        Assert.Equal("1", Play.Text("shieldCountText"));
        Assert.Equal("198250", Play.Text("coinText"));
        Assert.True(host.Click("buttons1"));
        Assert.Null(GameObject.Find("singleUsePanel"));
        Assert.Equal("Level: 0", Play.Text("magnetLevelText"));
        Assert.True(host.Click("magnetUpgradeButton"));
        Engine.RunSeconds(1f);
        // The first magnet level costs 750, the same as the first entry in the coin upgrade table
        // below.
        Assert.Equal("197500", Play.Text("coinText"));
        Assert.Equal(1, Pref().magnetBoostLevel);
        Assert.True(host.Click("buttons0"));
        Assert.NotNull(GameObject.Find("singleUsePanel"));
        Assert.Null(GameObject.Find("upgradesPanel"));
    }

    [Fact]
    public void EachUpgradeLevelCostsMoreLastsLongerFillsTheBarAndLevelFiveHidesTheButton()
    {
        Host host = Play.Menu(pref => pref.coinCount = 200000);
        host.Click("shopButton");
        host.Click("buttons1");
        int coins = 200000;
        // The five level prices add up to 102750, so 97250 coins remain at the end.
        int[] costs = { 750, 1500, 4500, 16000, 80000 };
        for (int level = 0; level < 5; level++)
        {
            Assert.Equal(costs[level].ToString(), Play.Text("coinUpgradeCostText"));
            Assert.True(host.Click("coinUpgradeButton"));
            coins -= costs[level];
            Assert.Equal(coins, Pref().coinCount);
            Assert.Equal(level + 1, Pref().coinBoostLevel);
            // Each level adds 1.5 seconds to a 10 second base, so level 5 lasts 17.5, and the bar
            // fills one fifth per level.
            Assert.Equal(10f + 1.5f * (level + 1), Pref().coinBoostDuration);
            Assert.Equal((level + 1) / 5f, GameObject.Find("doubleCoinBar").GetComponent<Image>().fillAmount);
        }
        Assert.Null(GameObject.Find("coinUpgradeButton"));
        // The saved count fell at once on each click; the long wait lets the text counter catch
        // up.
        Engine.RunSeconds(8f);
        Assert.Equal("97250", Play.Text("coinText"));
    }

    [Fact]
    public void TheCoinCounterSteps200AFrameToTheExactTotal()
    {
        Host host = Play.Menu(pref => pref.coinCount = 200000);
        host.Click("shopButton");
        Text counter = GameObject.Find("coinText").GetComponent<Text>();
        Assert.True(host.Click("BuyShield"));
        List<int> shown = new List<int> { int.Parse(counter.text) };
        for (int frame = 0; frame < 12; frame++)
        {
            Engine.RunFrame();
            shown.Add(int.Parse(counter.text));
        }
        int end = shown.IndexOf(198250);
        // The click itself already shows one 200 step. 1750 is eight steps of 200 plus a final
        // 150, so the counter reaches 198250 at the ninth value and holds it.
        Assert.Equal(199800, shown[0]);
        for (int i = 1; i < end; i++) Assert.Equal(200, shown[i - 1] - shown[i]);
        Assert.Equal(150, shown[end - 1] - shown[end]);
        Assert.Equal(198250, shown[shown.Count - 1]);
    }

    [Fact]
    public void PurchasesAndUpgradesAreRefusedWhenCoinsAreShort()
    {
        Host host = Play.Menu(pref => pref.coinCount = 700);
        host.Click("shopButton");
        // With 700 coins the buttons still accept the clicks, yet nothing is bought or upgraded,
        // and neither the count nor the shown text changes.
        Assert.True(host.Click("BuyShield"));
        Assert.True(host.Click("BuyHeadstart"));
        host.Click("buttons1");
        Assert.True(host.Click("magnetUpgradeButton"));
        Assert.Equal(700, Pref().coinCount);
        Assert.Equal(0, Pref().shieldBoostCount);
        Assert.Equal(0, Pref().headStartBoostCount);
        Assert.Equal(0, Pref().magnetBoostLevel);
        Assert.Equal("700", Play.Text("coinText"));
    }

    [Fact]
    public void StoreMissionsCountPurchasesAndUpgrades()
    {
        MissionPlayerPref missions = new MissionPlayerPref();
        // The buy mission needs 2 purchases and the upgrade mission 1, while the jump mission
        // checks that store actions leave other mission types at 0.
        missions.selectedMissions.Add(new MissionScript { type = 6, key = "MISSIONBUY", parameter = 2, skippable = true });
        missions.selectedMissions.Add(new MissionScript { type = 7, key = "MISSIONUPGRADE", parameter = 1, skippable = true });
        missions.selectedMissions.Add(new MissionScript { type = 1, key = "MISSIONJUMP", parameter = 10, skippable = true });
        Host host = Play.Menu(pref => pref.coinCount = 10000, missions);
        host.Click("missionsButton");
        Engine.RunSeconds(1f);
        // No missionButton1 exists before any progress; after the upgrade mission completes one
        // appears and missionButton0 does not.
        Assert.Null(GameObject.Find("missionButton1"));
        host.Click("ShowMenuFromMissions");
        Engine.RunSeconds(1f);
        host.Click("shopButton");
        host.Click("BuySlowmotion");
        List<MissionScript> selected = Play.Missions().missionPlayerPref.selectedMissions;
        Assert.Equal(1, selected[0].count);
        Assert.False(selected[0].completed);
        host.Click("buttons1");
        host.Click("luckLevelUpgradeButton");
        Assert.Equal(1, selected[1].count);
        Assert.True(selected[1].completed);
        // The completion text puts the mission's parameter into its phrase.
        Assert.Equal("Upgrade a boost 1 times COMPLETED", Play.Text("missionCompleteText"));
        Assert.Equal(0, selected[2].count);
        host.Click("BackToMainMenuFromStore");
        Engine.RunSeconds(1f);
        host.Click("missionsButton");
        Engine.RunSeconds(1f);
        Assert.NotNull(GameObject.Find("missionButton1"));
        Assert.Null(GameObject.Find("missionButton0"));
    }
}
