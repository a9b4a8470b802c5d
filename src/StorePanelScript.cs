/*
 * Runs the store screen. It shows coin and gem balances, prices read from the purchaser component,
 * boost counts and upgrade levels, and it applies purchases to the shared gamePref object on
 * gameController. A coin-priced buy first checks that the player can afford it. It then may report
 * to an analytics object and a mission counter, takes the coins and refreshes the matching label.
 * Balance changes don't go straight to the labels: UpdateCoin and UpdateGem store a start value
 * and a target, and Update counts the label toward the target each frame. OpenStorePanel fills
 * every label and hides maxed upgrade buttons, so it has to run whenever the store is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using SmartLocalization;

public class StorePanelScript : MonoBehaviour
{
    public GameControllerScript gameController;

    public Text coinText;
    public Text gemText;

    /// <summary>
    /// Indices 0 to 2 are the coin, gem and package tabs. buttons, buttonsDeactivatedImages and
    /// buttonsActivatedImages use the same indices, and each needs at least three entries.
    /// </summary>
    public GameObject[] panels;
    public GameObject[] buttons;  
    /// <summary>
    /// These objects are read only as sources of sprites, which ActivateSubPanel copies onto the
    /// tab buttons.
    /// </summary>
    public GameObject[] buttonsDeactivatedImages;
    public GameObject[] buttonsActivatedImages;

    public Image BoostLevel6;

    public Image magnetBar;
    public Image doubleCoinBar;
    public Image invisibleBar;
    public Image luckyBar;

    public Text headstartCountText;
    public Text slowmotionCountText;
    public Text shieldCountText;
    public Text coinBoostCountText;

    public Text magnetLevelText;
    public Text coinLevelText;
    public Text invisibilityLevelText;
    public Text luckLevelText;

    public Text headstartCostText;
    public Text slowmotionCostText;
    public Text shieldCostText;
    public Text coinBoostCostText;

    public Text magnetUpgradeCostText;
    public Text coinUpgradeCostText;
    public Text invisibilityUpgradeCostText;
    public Text luckUpgradeCostText;

    public GameObject magnetUpgradeButton;
    public GameObject coinUpgradeButton;
    public GameObject invisibilityUpgradeButton;
    public GameObject luckLevelUpgradeButton;

    public GameObject facebookLikeButton;

    /// <summary>
    /// When a flag is set, each matching purchase reports buyMissionId or upgradeMissionId to
    /// missionManager.
    /// </summary>
    public bool buyMissionActivated;
    public bool upgradeMissionActivated;
    public int buyMissionId;
    public int upgradeMissionId;

    //values for cost text
    public Text coinCost1;
    public Text coinCost2;
    public Text coinCost3;
    public Text coinCost4;
    public Text coinCost5;

    public Text packageCost1;
    public Text packageCost2;
    public Text packageCost3;
    public Text packageCost4;
    public Text packageCost5;

    public MissionManager missionManager;

    /// <summary>
    /// This is animation state: while a flag is set, Update moves the current value toward the
    /// target, and the flag is cleared once they match.
    /// </summary>
    private bool updateCoin;
    private bool updateGem;
    float targetCoin;
    float currentCoin;
    float targetGem;
    float currentGem;

    void Update()
    {
        if (updateCoin)
        {
            // The step is at most 200 per frame and isn't scaled by frame time, so a change of
            // 5000 takes 25 frames. MoveTowards lands exactly on the target, which is why the
            // equality check below can end the animation.
            currentCoin = Mathf.MoveTowards(currentCoin, targetCoin, 200);
            // The int cast cuts off any fraction, so the label always shows whole coins.
            coinText.text = ((int)currentCoin).ToString();

            if (currentCoin == targetCoin)
            {
                updateCoin = false;
            }
        }

        if (updateGem)
        {
            // Gems step at most 10 per frame, so adding 500 gems takes 50 frames.
            currentGem = Mathf.MoveTowards(currentGem, targetGem, 10);
            gemText.text = ((int)currentGem).ToString();

            if (currentGem == targetGem)
            {
                updateGem = false;
            }
        }
    }

    /// <summary>
    /// panelIndex picks the tab: 0 coins, 1 gems, 2 packages. Any other value still refreshes the prices but
    /// leaves panels and button sprites unchanged.
    /// </summary>
    public void ActivateSubPanel(int panelIndex)
    {
        //get prices of products
        List<Product> store = GetComponent<Purchaser>().productList;
        //set texts
        //coin products
        if (GetComponent<Purchaser>().isInitialized)
        {
            // productList must hold at least ten products: indices 0 to 4 price the coin offers
            // and 5 to 9 the packages. Until the purchaser is initialized, these texts keep
            // whatever they held before.
            coinCost1.text = store[0].metadata.localizedPriceString + " " + store[0].metadata.isoCurrencyCode;
            coinCost2.text = store[1].metadata.localizedPriceString + " " + store[1].metadata.isoCurrencyCode;
            coinCost3.text = store[2].metadata.localizedPriceString + " " + store[2].metadata.isoCurrencyCode;
            coinCost4.text = store[3].metadata.localizedPriceString + " " + store[3].metadata.isoCurrencyCode;
            coinCost5.text = store[4].metadata.localizedPriceString + " " + store[4].metadata.isoCurrencyCode;

            packageCost1.text = store[5].metadata.localizedPriceString + " " + store[5].metadata.isoCurrencyCode;
            packageCost2.text = store[6].metadata.localizedPriceString + " " + store[6].metadata.isoCurrencyCode;
            packageCost3.text = store[7].metadata.localizedPriceString + " " + store[7].metadata.isoCurrencyCode;
            packageCost4.text = store[8].metadata.localizedPriceString + " " + store[8].metadata.isoCurrencyCode;
            packageCost5.text = store[9].metadata.localizedPriceString + " " + store[9].metadata.isoCurrencyCode;
        }

        //coin package
        if (panelIndex == 0)
        {
            panels[0].SetActive(true);
            panels[1].SetActive(false);
            panels[2].SetActive(false);
            // The chosen tab gets its activated sprite and the other two get their deactivated
            // ones. Each branch writes all three buttons, so switching tabs leaves no stale
            // highlight.
            buttons[0].GetComponent<Image>().sprite = buttonsActivatedImages[0].GetComponent<Image>().sprite;
            buttons[1].GetComponent<Image>().sprite = buttonsDeactivatedImages[1].GetComponent<Image>().sprite;
            buttons[2].GetComponent<Image>().sprite = buttonsDeactivatedImages[2].GetComponent<Image>().sprite;
        }
        //gems package
        else if (panelIndex == 1)
        {
            panels[1].SetActive(true);
            panels[0].SetActive(false);
            panels[2].SetActive(false);
            buttons[1].GetComponent<Image>().sprite = buttonsActivatedImages[1].GetComponent<Image>().sprite;
            buttons[0].GetComponent<Image>().sprite = buttonsDeactivatedImages[0].GetComponent<Image>().sprite;
            buttons[2].GetComponent<Image>().sprite = buttonsDeactivatedImages[2].GetComponent<Image>().sprite;
        }
        //package package
        else if (panelIndex == 2)
        {
            panels[2].SetActive(true);
            panels[0].SetActive(false);
            panels[1].SetActive(false);
            buttons[2].GetComponent<Image>().sprite = buttonsActivatedImages[2].GetComponent<Image>().sprite;
            buttons[0].GetComponent<Image>().sprite = buttonsDeactivatedImages[0].GetComponent<Image>().sprite;
            buttons[1].GetComponent<Image>().sprite = buttonsDeactivatedImages[1].GetComponent<Image>().sprite;
        }
    }

    public void OpenStorePanel()
    {
        // Stopping any running count first means the direct label refresh below isn't overwritten
        // on the next frame by an old animation.
        updateCoin = false;
        updateGem = false;
        UpdateCoinText();
        UpdateGemText();
        // The store always opens on the coin tab.
        ActivateSubPanel(0);
        // Only hides the button; nothing in this method shows it again.
        if (gameController.gamePref.facebookLiked)
        {
            facebookLikeButton.SetActive(false);
        }

        headstartCountText.text = gameController.gamePref.headStartBoostCount.ToString();
        slowmotionCountText.text = gameController.gamePref.slowMotionBoostCount.ToString();
        coinBoostCountText.text = gameController.gamePref.coinBoostCount.ToString();
        shieldCountText.text = gameController.gamePref.shieldBoostCount.ToString();

        headstartCostText.text = gameController.gamePref.headStartBoostCost.ToString();
        slowmotionCostText.text = gameController.gamePref.slowMotionBoostCost.ToString();
        coinBoostCostText.text = gameController.gamePref.coinBoostCost.ToString();
        shieldCostText.text = gameController.gamePref.shieldBoostCost.ToString();

        magnetLevelText.text = "Level: " + gameController.gamePref.magnetBoostLevel;
        // Five levels fill the bar, so level 3 gives 3 / 5 = 0.6. The float cast matters because
        // integer division would give 0 for every level below 5.
        magnetBar.fillAmount = ((float)gameController.gamePref.magnetBoostLevel / 5);
        // At level 5 the upgrade button is hidden instead of showing a price, because the price
        // shown is boostCosts read at the current level.
        if (gameController.gamePref.magnetBoostLevel == 5)
        {
            ActivateLevel6Button(magnetUpgradeButton);
        }
        else
        {
            magnetUpgradeCostText.text = gameController.gamePref.boostCosts[gameController.gamePref.magnetBoostLevel].ToString();
        }

        // The coin, invisibility and luck upgrades below repeat the magnet pattern: level text,
        // bar fill, then either hiding the button or showing the price.
        coinLevelText.text = "Level: " + gameController.gamePref.coinBoostLevel;
        doubleCoinBar.fillAmount = ((float)gameController.gamePref.coinBoostLevel / 5);

        if (gameController.gamePref.coinBoostLevel == 5)
        {
            ActivateLevel6Button(coinUpgradeButton);
        }
        else
        {
            coinUpgradeCostText.text = gameController.gamePref.boostCosts[gameController.gamePref.coinBoostLevel].ToString();
        }

        invisibilityLevelText.text = "Level: " + gameController.gamePref.invisibleBoostLevel;
        invisibleBar.fillAmount = ((float)gameController.gamePref.invisibleBoostLevel / 5);

        if (gameController.gamePref.invisibleBoostLevel == 5)
        {
            ActivateLevel6Button(invisibilityUpgradeButton);
        }
        else
        {
            invisibilityUpgradeCostText.text = gameController.gamePref.boostCosts[gameController.gamePref.invisibleBoostLevel].ToString();
        }

        luckLevelText.text = "Level: " + gameController.gamePref.luckBoostLevel;
        luckyBar.fillAmount = ((float)gameController.gamePref.luckBoostLevel / 5);
        if (gameController.gamePref.luckBoostLevel == 5)
        {
            ActivateLevel6Button(luckLevelUpgradeButton);
        }
        else
        {
            luckUpgradeCostText.text = gameController.gamePref.boostCosts[gameController.gamePref.luckBoostLevel].ToString();
        }
    }


    public void BuyMagnetBoost()
    {
        // The price is read at the current level, so level 2 costs boostCosts[2]. This read
        // happens before the affordability check, so the level must be a valid index into
        // boostCosts.
        int magnetCost = gameController.gamePref.boostCosts[gameController.gamePref.magnetBoostLevel];
        // An equal balance is enough to buy. If the player can't afford it, nothing changes except
        // the bar refresh at the end.
        if (gameController.gamePref.coinCount >= magnetCost)
        {
            //show the purchase
            if (GameObject.Find("Firebase"))
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Buy magnet");
            // Mission progress counts only purchases that pass the check, and it is recorded
            // before the coins are taken.
            CheckUpgradeMission();
            // The old balance is kept so the label counts down from it, for example from 1200 to
            // 700 for a cost of 500.
            int preCoin = gameController.gamePref.coinCount;
            gameController.gamePref.coinCount -= magnetCost;
            UpdateCoin(gameController.gamePref.coinCount, preCoin);
            // The level rises only after the cost was read, so the next price shown below is one
            // step further along boostCosts.
            gameController.gamePref.magnetBoostLevel += 1;

            magnetLevelText.text = "Level: " + gameController.gamePref.magnetBoostLevel;
            // Each level adds 1.5 to the boost duration, so four upgrades add 6.
            gameController.gamePref.magnetBoostDuration += 1.5f;

            if (gameController.gamePref.magnetBoostLevel == 5)
            {
                ActivateLevel6Button(magnetUpgradeButton);
            }
            else
            {
                magnetUpgradeCostText.text = gameController.gamePref.boostCosts[gameController.gamePref.magnetBoostLevel].ToString();
            }
        }
        // This runs whether or not the purchase went through, so the bar matches the stored level
        // in both cases.
        magnetBar.fillAmount = ((float)gameController.gamePref.magnetBoostLevel / 5);
    }

    public void BuyCoinBoost()
    {
        // Follows the same flow as the magnet upgrade, using coinBoostLevel and coinBoostDuration.
        int coinCost = gameController.gamePref.boostCosts[gameController.gamePref.coinBoostLevel];
        if (gameController.gamePref.coinCount >= coinCost)
        {
            // ANALYTICS
            if (GameObject.Find("Firebase"))
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Buy coin boost");
            CheckUpgradeMission();
            int preCoin = gameController.gamePref.coinCount;
            gameController.gamePref.coinCount -= coinCost;
            UpdateCoin(gameController.gamePref.coinCount, preCoin);
            gameController.gamePref.coinBoostLevel += 1;
            coinLevelText.text = "Level: " + gameController.gamePref.coinBoostLevel;
            gameController.gamePref.coinBoostDuration += 1.5f;

            if (gameController.gamePref.coinBoostLevel == 5)
            {
                ActivateLevel6Button(coinUpgradeButton);
            }
            else
            {
                coinUpgradeCostText.text = gameController.gamePref.boostCosts[gameController.gamePref.coinBoostLevel].ToString();
            }
        }

        doubleCoinBar.fillAmount = ((float)gameController.gamePref.coinBoostLevel / 5);
    }

    public void BuyInvisibilityBoost()
    {
        // Follows the same flow as the magnet upgrade, using invisibleBoostLevel and
        // invisibleBoostDuration.
        int invisibilityCost = gameController.gamePref.boostCosts[gameController.gamePref.invisibleBoostLevel];
        if (gameController.gamePref.coinCount >= invisibilityCost)
        {
            // ANALYTICS
            if (GameObject.Find("Firebase"))
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Buy invisible boost");
            CheckUpgradeMission();
            int preCoin = gameController.gamePref.coinCount;
            gameController.gamePref.coinCount -= invisibilityCost;
            UpdateCoin(gameController.gamePref.coinCount, preCoin);
            gameController.gamePref.invisibleBoostLevel += 1;

            invisibilityLevelText.text = "Level: " + gameController.gamePref.invisibleBoostLevel;
            gameController.gamePref.invisibleBoostDuration += 1.5f;

            if (gameController.gamePref.invisibleBoostLevel == 5)
            {
                ActivateLevel6Button(invisibilityUpgradeButton);
            }
            else
            {
                invisibilityUpgradeCostText.text = gameController.gamePref.boostCosts[gameController.gamePref.invisibleBoostLevel].ToString();
            }
        }
        invisibleBar.fillAmount = ((float)gameController.gamePref.invisibleBoostLevel / 5);
    }

    public void BuyLuckBoost()
    {
        // Follows the same flow as the other upgrades, except that luck raises only its level and
        // changes no duration.
        int luckCost = gameController.gamePref.boostCosts[gameController.gamePref.luckBoostLevel];
        if (gameController.gamePref.coinCount >= luckCost)
        {
            // ANALYTICS
            if (GameObject.Find("Firebase"))
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Buy lucky boost");
            CheckUpgradeMission();
            int preCoin = gameController.gamePref.coinCount;
            gameController.gamePref.coinCount -= luckCost;
            UpdateCoin(gameController.gamePref.coinCount, preCoin);
            gameController.gamePref.luckBoostLevel += 1;

            luckLevelText.text = "Level: " + gameController.gamePref.luckBoostLevel;
            if (gameController.gamePref.luckBoostLevel == 5)
            {
                ActivateLevel6Button(luckLevelUpgradeButton);
            }
            else
            {
                luckUpgradeCostText.text = gameController.gamePref.boostCosts[gameController.gamePref.luckBoostLevel].ToString();
            }
        }
        luckyBar.fillAmount = ((float)gameController.gamePref.luckBoostLevel / 5);
    }

    public void BuyHeadstart()
    {
        // A consumable boost has a flat price from gamePref instead of a price based on level.
        // Buying one adds one to its stored count and reports to the buy mission, not the upgrade
        // mission.
        if (gameController.gamePref.coinCount >= gameController.gamePref.headStartBoostCost)
        {
            // ANALYTICS
            if (GameObject.Find("Firebase"))
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Buy head start");
            CheckBuyMission();
            int preCoin = gameController.gamePref.coinCount;
            gameController.gamePref.coinCount -= gameController.gamePref.headStartBoostCost;
            UpdateCoin(gameController.gamePref.coinCount, preCoin);
            gameController.gamePref.headStartBoostCount += 1;
            headstartCountText.text = gameController.gamePref.headStartBoostCount.ToString();
        }


    }

    public void BuySlowmotion()
    {
        // Works the same as head start, using the slow-motion price and count.
        if (gameController.gamePref.coinCount >= gameController.gamePref.slowMotionBoostCost)
        {
            // ANALYTICS
            if (GameObject.Find("Firebase"))
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Buy slow motion");
            CheckBuyMission();
            int preCoin = gameController.gamePref.coinCount;
            gameController.gamePref.coinCount -= gameController.gamePref.slowMotionBoostCost;
            UpdateCoin(gameController.gamePref.coinCount, preCoin);
            gameController.gamePref.slowMotionBoostCount += 1;
            slowmotionCountText.text = gameController.gamePref.slowMotionBoostCount.ToString();
        }

    }

    public void BuyCoinDoubler()
    {
        // Works the same as head start, using the coin-boost price and count.
        if (gameController.gamePref.coinCount >= gameController.gamePref.coinBoostCost)
        {
            // ANALYTICS
            if (GameObject.Find("Firebase"))
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Buy doubler");
            CheckBuyMission();
            int preCoin = gameController.gamePref.coinCount;
            gameController.gamePref.coinCount -= gameController.gamePref.coinBoostCost;
            UpdateCoin(gameController.gamePref.coinCount, preCoin);
            gameController.gamePref.coinBoostCount += 1;
            coinBoostCountText.text = gameController.gamePref.coinBoostCount.ToString();
        }

    }

    public void BuyShield()
    {
        // Works the same as head start, using the shield price and count.
        if (gameController.gamePref.coinCount >= gameController.gamePref.shieldBoostCost)
        {
            // ANALYTICS
            if (GameObject.Find("Firebase"))
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Buy shield");
            CheckBuyMission();
            int preCoin = gameController.gamePref.coinCount;
            gameController.gamePref.coinCount -= gameController.gamePref.shieldBoostCost;
            UpdateCoin(gameController.gamePref.coinCount, preCoin);
            gameController.gamePref.shieldBoostCount += 1;
            shieldCountText.text = gameController.gamePref.shieldBoostCount.ToString();
        }

    }

    void UpdateCoinText()
    {
        // Sets the label at once, without the counting animation; it is used when the store opens
        // and after the like reward.
        coinText.text = gameController.gamePref.coinCount.ToString();
    }

    void UpdateGemText()
    {
        gemText.text = gameController.gamePref.gemCount.ToString();
    }

    void ActivateLevel6Button(GameObject button)
    {
        // Called once a boost reaches level 5; hiding the button is what stops further upgrades
        // from this panel.
        button.SetActive(false);
    }

    void CheckBuyMission()
    {
        if (buyMissionActivated)
        {
            // With the flag off, purchases leave missions untouched; with it on, each qualifying
            // purchase makes one call with the stored id.
            missionManager.UpdateAndCheckMissionParameter(buyMissionId);
        }
    }

    void CheckUpgradeMission()
    {
        if (upgradeMissionActivated)
        {
            missionManager.UpdateAndCheckMissionParameter(upgradeMissionId);
        }
    }

    /// <summary>
    /// Grants the fixed contents of packages 1 to 5 without checking or spending coins or gems. Any
    /// other number only sends the analytics event.
    /// </summary>
    public void BuyPackage(int package)
    {
        // The event value carries the package number, so package 3 is sent as "Package-3".
        if (GameObject.Find("Firebase"))
            GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendStringData("Store", "Buy Package", "Package-" + package);
        if (package == 1)
        {
            //10 Slow motion
            //10 Shield
            //50 Gems
            //5000 Coin
            gameController.gamePref.slowMotionBoostCount += 10;
            slowmotionCountText.text = gameController.gamePref.slowMotionBoostCount.ToString();
            gameController.gamePref.shieldBoostCount += 10;
            shieldCountText.text = gameController.gamePref.shieldBoostCount.ToString();
            //Gem
            int preGem = gameController.gamePref.gemCount;
            // The stored total changes first and the label then counts up from the old value; for
            // example, 20 gems become 70, and the label reaches 70 in five frames of 10.
            int gem = gameController.gamePref.gemCount + 50;
            gameController.gamePref.gemCount = gem;
            UpdateGem(gem, preGem);
            //Coin
            int preCoin = gameController.gamePref.coinCount;
            int coin = gameController.gamePref.coinCount + 5000;
            gameController.gamePref.coinCount = coin;
            UpdateCoin(coin, preCoin);
        }
        else if (package == 2)
        {
            // Packages 2 to 5 store the NoAds flag as 1; package 1 doesn't.
            PlayerPrefs.SetInt("NoAds", 1);
            //2 Shield
            //1 Head start
            //2 Coin Boost
            //2 Slow motion
            //50 GEMS
            //10000 Coin
            gameController.gamePref.shieldBoostCount += 2;
            shieldCountText.text = gameController.gamePref.shieldBoostCount.ToString();

            gameController.gamePref.headStartBoostCount += 1;
            headstartCountText.text = gameController.gamePref.headStartBoostCount.ToString();

            gameController.gamePref.coinBoostCount += 2;
            coinBoostCountText.text = gameController.gamePref.coinBoostCount.ToString();

            gameController.gamePref.slowMotionBoostCount += 2;
            slowmotionCountText.text = gameController.gamePref.slowMotionBoostCount.ToString();
            //Gem
            int preGem = gameController.gamePref.gemCount;
            int gem = gameController.gamePref.gemCount + 50;
            gameController.gamePref.gemCount = gem;
            UpdateGem(gem, preGem);
            //Coin
            int preCoin = gameController.gamePref.coinCount;
            int coin = gameController.gamePref.coinCount + 10000;
            gameController.gamePref.coinCount = coin;
            UpdateCoin(coin, preCoin);
        }
        else if (package == 3)
        {
            PlayerPrefs.SetInt("NoAds", 1);
            //5 Shield
            //1 Head start
            //50 GEMS
            //15000 Coin 
            gameController.gamePref.shieldBoostCount += 5;
            shieldCountText.text = gameController.gamePref.shieldBoostCount.ToString();

            gameController.gamePref.headStartBoostCount += 1;
            headstartCountText.text = gameController.gamePref.headStartBoostCount.ToString();
            //Gem
            int preGem = gameController.gamePref.gemCount;
            int gem = gameController.gamePref.gemCount + 50;
            gameController.gamePref.gemCount = gem;
            UpdateGem(gem, preGem);
            //Coin
            int preCoin = gameController.gamePref.coinCount;
            int coin = gameController.gamePref.coinCount + 15000;
            gameController.gamePref.coinCount = coin;
            UpdateCoin(coin, preCoin);
        }

        else if (package == 4)
        {
            PlayerPrefs.SetInt("NoAds", 1);
            //5 Shield
            //1 Head start
            //5 Coin Boost
            //45 GEMS
            //15000 Coin
            gameController.gamePref.shieldBoostCount += 5;
            shieldCountText.text = gameController.gamePref.shieldBoostCount.ToString();

            gameController.gamePref.headStartBoostCount += 1;
            headstartCountText.text = gameController.gamePref.headStartBoostCount.ToString();

            gameController.gamePref.coinBoostCount += 5;
            coinBoostCountText.text = gameController.gamePref.coinBoostCount.ToString();
            //Gem
            int preGem = gameController.gamePref.gemCount;
            int gem = gameController.gamePref.gemCount + 45;
            gameController.gamePref.gemCount = gem;
            UpdateGem(gem, preGem);
            //Coin
            int preCoin = gameController.gamePref.coinCount;
            int coin = gameController.gamePref.coinCount + 15000;
            gameController.gamePref.coinCount = coin;
            UpdateCoin(coin, preCoin);
        }

        else if (package == 5)
        {
            PlayerPrefs.SetInt("NoAds", 1);
            //10 Shield
            //10 Head start
            //10 Coin Boost
            //10 Slow motion
            //500 GEMS
            //50000 Coin 
            gameController.gamePref.shieldBoostCount += 10;
            shieldCountText.text = gameController.gamePref.shieldBoostCount.ToString();

            gameController.gamePref.headStartBoostCount += 10;
            headstartCountText.text = gameController.gamePref.headStartBoostCount.ToString();

            gameController.gamePref.coinBoostCount += 10;
            coinBoostCountText.text = gameController.gamePref.coinBoostCount.ToString();

            gameController.gamePref.slowMotionBoostCount += 10;
            slowmotionCountText.text = gameController.gamePref.slowMotionBoostCount.ToString();
            //Gem
            int preGem = gameController.gamePref.gemCount;
            int gem = gameController.gamePref.gemCount + 500;
            gameController.gamePref.gemCount = gem;
            UpdateGem(gem, preGem);
            //Coin
            int preCoin = gameController.gamePref.coinCount;
            int coin = gameController.gamePref.coinCount + 50000;
            gameController.gamePref.coinCount = coin;
            UpdateCoin(coin, preCoin);
        }
    }

    /// <summary>
    /// The target comes first and the starting value second. The count restarts from the given
    /// start even if an earlier animation was still running.
    /// </summary>
    public void UpdateCoin(int target, int current)
    {
        targetCoin = target;
        currentCoin = current;
        updateCoin = true;
    }

    /// <summary>
    /// Works the same as UpdateCoin, with the step of 10 per frame set in Update.
    /// </summary>
    public void UpdateGem(int target, int current)
    {
        targetGem = target;
        currentGem = current;
        updateGem = true;
    }

    public void FacebookLike()
    {
        if (GameObject.Find("Firebase"))
            GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Facebook Like");
        Application.OpenURL("");
        // OpenStorePanel reads this flag to keep the button hidden the next time the store opens.
        gameController.gamePref.facebookLiked = true;
        gameController.gamePref.coinCount += 500;

        // The 500-coin reward appears at once, without the counting animation.
        UpdateCoinText();
        facebookLikeButton.SetActive(false);
    }
}
