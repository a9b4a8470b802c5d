/*
 * Drives the game's menus and in-game HUD: it applies a stored or device-derived language through
 * the SmartLocalization LanguageManager, relabels every UI text, and slides panels and buttons
 * between two marker objects with iTween. Each animated object carries a UIPositionsScript whose
 * startPosition and finalPosition objects give the two places it moves between. Showing the HUD
 * runs in stages: the core panels move in, then, if headstart boosts are owned, the headstart
 * button is offered for three seconds before the other boost buttons appear with their counts.
 * Hiding a menu panel moves it back to startPosition and deactivates it only when the tween
 * completes, through the DeactivePanel callback. The chosen language lives in the PlayerPrefs key
 * "CurrentLanguage" as the part of a languageCodes entry before its '_'.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using SmartLocalization;
using UnityEngine.Advertisements;

public class UIManager : MonoBehaviour
{
    public GameObject boostPositions;
    /// <summary>
    /// Index shared by languageCodes and languageFlag, so both arrays must be the same length and
    /// in the same order.
    /// </summary>
    public int languageIndex;
    /// <summary>
    /// Each entry must have the form code_label: the code is what gets stored in PlayerPrefs and
    /// matched by CheckLanguage, and the label is shown on the language button.
    /// </summary>
    public string[] languageCodes;
    public Sprite[] languageFlag;
    public Text watchFreeText;
    public Text languageButtonText;
    public Image languageFlagImage;
    public Text[] skipButtonsTexts;
    public Text newHighScoreText;
    public Text tapToContinueText;
    public Text highScoreTitle;
    public Text distanceTitle;
    public Text inGameDistance;
    public Text inGameScore;
    public GameControllerScript gameContoller;
    PlayerPrefs gamePrefs;
    public GameObject topPanel;
    public GameObject pauseButton;
    public GameObject headstartButton;
    public GameObject slowmotionButton;
    public GameObject shieldButton;
    public GameObject coinDoublerButton;
    public GameObject powersPanel;
    public GameObject coinBGPanel;
    public GameObject scoreMultiBGPanel;
    public GameObject scoreBGPanel;
    public GameObject distanceBGPanel;
    public GameObject playButton;
    public GameObject shopButton;
    public GameObject settingsButton;
    public GameObject missionsButton;
    public GameObject comicsButton;
    public GameObject gameIcon;
    public GameObject pausePanel;
    public GameObject settingsPanel;
    public GameObject missionsPanel;
    public GameObject endScreenPanel;
    public GameObject storeScreenPanel;
    public GameObject creditsPanel;
    public GameObject mainPanel;
    LanguageManager languageManager;
    public Text play;
    public Text shop;
    public Text missions;
    public Text settings;
    public Text singleuseitems;
    public Text upgrades;
    public Text headstart;
    public Text slowmotion;
    public Text shield;
    public Text magnet;
    public Text doublecoin;
    public Text invis;
    public Text lucky;
    public Text bagofcoins;
    public Text amphoraofcoins;
    public Text pileofcoins;
    public Text crateofcoins;
    public Text mineofcoins;
    public Text bagofgem;
    public Text amphoraofgem;
    public Text pileofgem;
    public Text crateofgem;
    public Text mineofgem;
    public Text facebookLike;
    public Text videoAd;
    public Text video;
    public Text pack1;
    public Text pack2;
    public Text pack3;
    public Text pack4;
    public Text pack5;
    public Text sfx;
    public Text sound;
    public Text share;
    public Text restore;
    public Text daily;
    public Text nextscore;
    public Text resume;
    public Text youalmostdid;
    public Text doyouwanttocont;
    public Text usegem;
    public Text free;
    public Text best;
    public Text score;
    public Text distance;
    public Text gold;
    public Text retry;
    public Text loading;
    public Text watch;
    public Text like;
    public Text creaditsButtonText;
    public Text coinDoubler;
    public bool startBlink ;
    public bool stopBlink;
    /// <summary>
    /// Holds the running BlinkDelay coroutine so StopContinueToActivateInGameUIButtons can stop it;
    /// it is assigned only when the headstart button finishes moving in.
    /// </summary>
    IEnumerator co;
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Steps forward with wraparound: with three codes, index 2 goes back to 0. The new code is
    /// stored first so CheckLanguage, which reads the preference, applies it and refreshes all
    /// labels.
    /// </summary>
    public void NextLanguage()
    {
        if(languageIndex + 1 >= languageCodes.Length)
        {
            languageIndex = 0;
        }
        else
        {
            languageIndex += 1;
        }
        // Only the code part before '_' is stored; CheckLanguage later compares the preference
        // with that same part to find the index again.
        PlayerPrefs.SetString("CurrentLanguage", languageCodes[languageIndex].Split('_')[0]);
        CheckLanguage();
    }
    /// <summary>
    /// Swaps the credits and main panels; ResetPosition runs after the credits panel is activated
    /// so the credits start over each time they open.
    /// </summary>
    public void ShowCreditsPanel(bool status)
    {
        if (status)
        {
            creditsPanel.SetActive(true);
            mainPanel.SetActive(false);
            creditsPanel.GetComponent<CreditsController>().ResetPosition();
        }
        else
        {
            creditsPanel.SetActive(false);
            mainPanel.SetActive(true);
        }

    }
    /// <summary>
    /// Steps backward with wraparound: index 0 goes to the last entry.
    /// </summary>
    public void PreviousLanguage()
    {
        if (languageIndex <= 0)
        {
            languageIndex = languageCodes.Length -1;
        }
        else
        {
            languageIndex -= 1;
        }
        PlayerPrefs.SetString("CurrentLanguage", languageCodes[languageIndex].Split('_')[0]);
        CheckLanguage();
    }
    /// <summary>
    /// Resolves and applies the language, then updates the language button, sound and music
    /// managers, mission descriptions and every label. It also sets the languageManager field that
    /// UpdateTexts reads, so UpdateTexts must not run before it.
    /// </summary>
    public void CheckLanguage()
    {
        languageManager = LanguageManager.Instance;
        SmartCultureInfo devLanguage = languageManager.GetDeviceCultureIfSupported();
        // PlayerPrefs.GetString returns an empty string for a missing key, so this branch covers
        // the first launch with no saved choice.
        if (PlayerPrefs.GetString("CurrentLanguage") == null || PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
        {

            // The device culture is applied and stored, so the language button below shows it.
            if (devLanguage != null)
            {
                // Only a "tr-TR" culture is recorded as "TR"; any other supported device culture
                // is recorded as "ENG", while the culture passed to ChangeLanguage is the device's
                // own.
                PlayerPrefs.SetString("CurrentLanguage", devLanguage.languageCode == "tr-TR" ? "TR" : "ENG");
                languageManager.ChangeLanguage(devLanguage);
            }
            else
            {
                // Fallback when the device culture is not supported: Turkish system language
                // selects Turkish, everything else English.
                if (Application.systemLanguage == SystemLanguage.Turkish)
                {
                    SmartCultureInfo cultureTr = new SmartCultureInfo("tr-TR", "Turkish", "Turkish", false);
                    PlayerPrefs.SetString("CurrentLanguage", "TR");
                    languageManager.ChangeLanguage(cultureTr);
                }
                else
                {
                    SmartCultureInfo cultureEn = new SmartCultureInfo("en", "Turkish", "Turkish", false);
                    PlayerPrefs.SetString("CurrentLanguage", "ENG");
                    languageManager.ChangeLanguage(cultureEn);
                }
            }
        }
        else
        {
            // A stored value other than "TR" or "ENG" changes nothing here, so the manager keeps
            // whatever language it already has.
            switch (PlayerPrefs.GetString("CurrentLanguage"))
            {
                case "TR":
                 {
                        SmartCultureInfo cultureTr = new SmartCultureInfo("tr-TR", "Turkish", "Turkish", false);
                        languageManager.ChangeLanguage(cultureTr);
                        break;
                 }
                    
                case "ENG":
                    SmartCultureInfo cultureEn = new SmartCultureInfo("en", "Turkish", "Turkish", false);
                    languageManager.ChangeLanguage(cultureEn);
                    break;
                default:
                    break;
            }
        }
        // If several entries share the stored code the last one wins; if none matches,
        // languageIndex keeps its previous value and the button shows that entry.
        for (int i = 0; i < languageCodes.Length; i++)
        {
            if (PlayerPrefs.GetString("CurrentLanguage") == languageCodes[i].Split('_')[0])
            {
                languageIndex = i;
            }
        }
        // Needs a '_' in every entry, otherwise index 1 is out of range and this throws.
        languageButtonText.text = languageCodes[languageIndex].Split('_')[1];
        languageFlagImage.sprite = languageFlag[languageIndex];
        // Both managers are looked up by object name on each call, so objects named MusicManager
        // and SoundManager must exist in the scene.
        GameObject.Find("MusicManager").GetComponent<MusicManager>().CheckMusicManager();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().CheckSoundManager();
       
        gameContoller.missionManager.UpdateAllMissionDescriptions();
        UpdateTexts();
    }
    /// <summary>
    /// Sets every label from a key lookup in the current language; called at the end of
    /// CheckLanguage after the language has changed.
    /// </summary>
    void UpdateTexts()
    {
        for (int i = 0; i < skipButtonsTexts.Length; i++)
        {
            // Each skip button shows the localized word with a fixed 200 on a second line.
            skipButtonsTexts[i].GetComponent<Text>().text = languageManager.GetTextValue("SKIP") + "\n 200";
        }
        watchFreeText.text = languageManager.GetTextValue("FREE");
        newHighScoreText.text = languageManager.GetTextValue("NEWHIGHSCORE");
        tapToContinueText.text = languageManager.GetTextValue("TAPTOCONTINUE");
        highScoreTitle.text = languageManager.GetTextValue("HIGHSCORE");
        distanceTitle.text = languageManager.GetTextValue("DISTANCE");
        creaditsButtonText.text = languageManager.GetTextValue("CREDITS");
            play.text = languageManager.GetTextValue("PLAY");
            shop.text = languageManager.GetTextValue("SHOP");
            missions.text = languageManager.GetTextValue("MISSIONS");
            settings.text = languageManager.GetTextValue("SETTINGS");
            singleuseitems.text = languageManager.GetTextValue("SINGLEUSE");
            upgrades.text = languageManager.GetTextValue("UPGRADES");
            headstart.text = languageManager.GetTextValue("HEADSTART");
            slowmotion.text = languageManager.GetTextValue("SLOWMOTION");
            shield.text = languageManager.GetTextValue("SHIELD");
            magnet.text = languageManager.GetTextValue("MAGNET");
            doublecoin.text = languageManager.GetTextValue("DOUBLEGOLD");
            coinDoubler.text = languageManager.GetTextValue("DOUBLEGOLD");
            invis.text = languageManager.GetTextValue("INVIS");
            lucky.text = languageManager.GetTextValue("LUCKY");
            bagofcoins.text = languageManager.GetTextValue("BAGOFGOLD");
            amphoraofcoins.text = languageManager.GetTextValue("AMPHOROOFGOLD");
            pileofcoins.text = languageManager.GetTextValue("PILEOFGOLD");
            crateofcoins.text = languageManager.GetTextValue("CRATEOFGOLD");
            mineofcoins.text = languageManager.GetTextValue("MINEOFGOLD");
            // The five gem pack labels all use the same "GEM" key.
            bagofgem.text = languageManager.GetTextValue("GEM");
            amphoraofgem.text = languageManager.GetTextValue("GEM");
            pileofgem.text = languageManager.GetTextValue("GEM");
            crateofgem.text = languageManager.GetTextValue("GEM");
            mineofgem.text = languageManager.GetTextValue("GEM");
            // The like and video reward labels share the "EARN500" key.
            facebookLike.text = languageManager.GetTextValue("EARN500");
            videoAd.text = languageManager.GetTextValue("EARN500");
            pack1.text = languageManager.GetTextValue("PACK1");
            pack2.text = languageManager.GetTextValue("PACK2");
            pack3.text = languageManager.GetTextValue("PACK3");
            pack4.text = languageManager.GetTextValue("PACK4");
            pack5.text = languageManager.GetTextValue("PACK5");
            share.text = languageManager.GetTextValue("SHARE");
            restore.text = languageManager.GetTextValue("RESTORE");
            daily.text = languageManager.GetTextValue("DAILYCHALLANGE");
            nextscore.text = languageManager.GetTextValue("NEXTSCOREMULT");
            resume.text = languageManager.GetTextValue("RESUME");
            youalmostdid.text = languageManager.GetTextValue("YOUALMOSTDIDIT");
            doyouwanttocont.text = languageManager.GetTextValue("WANTTOCONT");
            usegem.text = languageManager.GetTextValue("USEGEM");
            free.text = languageManager.GetTextValue("FREE");
            best.text = languageManager.GetTextValue("BEST");
            score.text = languageManager.GetTextValue("SCORE");
            distance.text = languageManager.GetTextValue("DISTANCE");
            gold.text = languageManager.GetTextValue("GOLD");
            retry.text = languageManager.GetTextValue("RETRY");
            loading.text = languageManager.GetTextValue("LOADING");
            watch.text = languageManager.GetTextValue("WATCH");
            video.text = languageManager.GetTextValue("VIDEOAD");
            like.text = languageManager.GetTextValue("LIKE");
            inGameScore.text = languageManager.GetTextValue("SCORE");
            inGameDistance.text = languageManager.GetTextValue("DISTANCE");
    }
    public void ChangeAlmostText()
    {

    }
    /// <summary>
    /// Runs once: after 0.1 seconds it sets the headstart button image and its first child's image
    /// to opaque white; it does not loop.
    /// </summary>
    IEnumerator Blink()
    {
        yield return new WaitForSeconds(0.1f);
        headstartButton.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        headstartButton.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }
    /// <summary>
    /// Moves the HUD panels in, then either offers the headstart button, whose arrival starts the
    /// blink and the three-second window, or, with no headstarts owned, goes straight to the other
    /// boost buttons.
    /// </summary>
    public void ActivateInGameUIButtons()
    {
        ITweenMove(coinBGPanel , coinBGPanel.GetComponent<UIPositionsScript>().finalPosition , false);
        ITweenMove(scoreMultiBGPanel , scoreMultiBGPanel.GetComponent<UIPositionsScript>().finalPosition , false);
        ITweenMove(scoreBGPanel , scoreBGPanel.GetComponent<UIPositionsScript>().finalPosition , false);
        ITweenMove(distanceBGPanel , distanceBGPanel.GetComponent<UIPositionsScript>().finalPosition , false);
        ITweenMove(pauseButton , pauseButton.GetComponent<UIPositionsScript>().finalPosition , false);

        int headStartCount = gameContoller.gamePref.headStartBoostCount;

        if (headStartCount > 0)
        {
            // The count text must sit at the first child of the button's first child; the other
            // boost buttons use the same layout.
            headstartButton.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = headStartCount.ToString();
            ITweenMove(headstartButton, headstartButton.GetComponent<UIPositionsScript>().finalPosition, true);
        }
        else
        {
            Debug.Log(5);
            ContinueToActivateInGameUIButtons();
           
        }

    }
    /// <summary>
    /// Shows the boost area and powers panel, then shows each of the slow motion, shield and coin
    /// doubler buttons only when its count is above zero, writing that count into the button.
    /// </summary>
    public void ContinueToActivateInGameUIButtons()
    {
        boostPositions.SetActive(true);
        ITweenMove(powersPanel, powersPanel.GetComponent<UIPositionsScript>().finalPosition, false);

        int slowMoCount = gameContoller.gamePref.slowMotionBoostCount;
        int shieldCount = gameContoller.gamePref.shieldBoostCount;
        int coinBoostCount = gameContoller.gamePref.coinBoostCount;



        if (slowMoCount > 0)
        {
            slowmotionButton.SetActive(true);
            slowmotionButton.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = slowMoCount.ToString();
        }
        else
        {
            slowmotionButton.SetActive(false);
        }
        if (shieldCount > 0)
        {
            shieldButton.SetActive(true);
            shieldButton.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = shieldCount.ToString();
        }
        else
        {
            shieldButton.SetActive(false);
        }
        if (coinBoostCount > 0)
        {
            coinDoublerButton.SetActive(true);
            coinDoublerButton.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = coinBoostCount.ToString();
        }
        else
        {
            coinDoublerButton.SetActive(false);
        }
    }
    /// <summary>
    /// Activates the object first so it is visible while moving, reads the target marker's world x
    /// and y, and moves there linearly over 0.7 seconds; z is not passed so it stays unchanged.
    /// Ordinary moves call ActivateButtonInteraction with the moved object on arrival, the
    /// headstart move calls ActivateHeadstartButtonInteractionAndBlink with no parameter. Moves
    /// back to startPosition also end in ActivateButtonInteraction.
    /// </summary>
    void ITweenMove(GameObject UIObject , GameObject movePositionGameObject , bool isHeadstartButton)
    {
        UIObject.SetActive(true);
        float x = movePositionGameObject.transform.position.x;
        float y = movePositionGameObject.transform.position.y;
        if (!isHeadstartButton)
        {
            iTween.MoveTo(UIObject, iTween.Hash("x", x, "y", y, "time", .7f, "oncomplete", "ActivateButtonInteraction", "oncompletetarget", gameObject, "oncompleteparams", UIObject, "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.MoveTo(UIObject, iTween.Hash("x", x, "y", y, "time", .7f, "oncomplete", "ActivateHeadstartButtonInteractionAndBlink", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
        }
    }
    /// <summary>
    /// Only objects with a Button component are touched; plain panels are left as they are.
    /// </summary>
    void ActivateButtonInteraction(GameObject UIObject)
    {
        if (UIObject.GetComponent<Button>())
        {
            UIObject.GetComponent<Button>().interactable = true;
        }
    }
    /// <summary>
    /// Completion callback for the hide moves, so a panel turns inactive only after it has arrived
    /// at its start position.
    /// </summary>
    void DeactivePanel(GameObject UIObject)
    {
        UIObject.SetActive(false);
    }
    /// <summary>
    /// Blink is started by name so BlinkDelay can stop it with StopCoroutine("Blink"); the
    /// BlinkDelay instance is kept in co so it can be stopped from outside.
    /// </summary>
    void ActivateHeadstartButtonInteractionAndBlink()
    {
        headstartButton.GetComponent<Button>().interactable = true;
        StartCoroutine("Blink");
        co = BlinkDelay();
        StartCoroutine(co);
    }
    /// <summary>
    /// After three seconds the headstart offer closes: the button is disabled, the blink stopped,
    /// both images reset to opaque white, the button sent back to its start position, and only then
    /// are the other boost buttons shown.
    /// </summary>
    IEnumerator BlinkDelay()
    {
        yield return new WaitForSeconds(3);
        headstartButton.GetComponent<Button>().interactable = false;
        stopBlink = true;
        StopCoroutine("Blink");
        headstartButton.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        headstartButton.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        ITweenMove(headstartButton, headstartButton.GetComponent<UIPositionsScript>().startPosition, false);
        ContinueToActivateInGameUIButtons();
    }
    /// <summary>
    /// Stopping the pending BlinkDelay also prevents its call to ContinueToActivateInGameUIButtons
    /// and its move of the headstart button.
    /// </summary>
    public void StopContinueToActivateInGameUIButtons()
    {
        Debug.Log(" boostlar durduruldu");
        StopCoroutine(co);
    }
    /// <summary>
    /// Disables the button and shows the remaining slow motion count, hiding the button when none
    /// are left; UpdateCoinBoostUI and UpdateShieldUI follow the same pattern.
    /// </summary>
    public void UpdateSlowmotionUI()
    {
        slowmotionButton.GetComponent<Button>().interactable = false;
        if (gameContoller.gamePref.slowMotionBoostCount != 0)
        {
            slowmotionButton.SetActive(true);
            slowmotionButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = gameContoller.gamePref.slowMotionBoostCount.ToString();
        }
        else
        {
            slowmotionButton.SetActive(false);
        }
        
    }
    public void UpdateCoinBoostUI()
    {
        coinDoublerButton.GetComponent<Button>().interactable = false;
        if (gameContoller.gamePref.coinBoostCount != 0)
        {
            coinDoublerButton.SetActive(true);
            coinDoublerButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = gameContoller.gamePref.coinBoostCount.ToString();
        }
        else
        {
            coinDoublerButton.SetActive(false);
        }
        
    }
    public void UpdateShieldUI()
    {
        shieldButton.GetComponent<Button>().interactable = false;
        if (gameContoller.gamePref.shieldBoostCount != 0)
        {
            shieldButton.gameObject.SetActive(true);
            shieldButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = gameContoller.gamePref.shieldBoostCount.ToString();
        }
        else
        {
            shieldButton.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Sends the headstart button back to its start position; on arrival ActivateButtonInteraction
    /// makes it interactable again.
    /// </summary>
    public void UpdateHeadstartUI()
    {
        ITweenMove(headstartButton, headstartButton.GetComponent<UIPositionsScript>().startPosition, false);
    }

    /// <summary>
    /// The boost area is hidden at once, while the HUD pieces slide to their start positions and
    /// stay active, since ITweenMove activates each object.
    /// </summary>
    public void DeactivateAllInGameUI()
    {
        boostPositions.SetActive(false);
        ITweenMove(coinBGPanel, coinBGPanel.GetComponent<UIPositionsScript>().startPosition, false);
        ITweenMove(scoreMultiBGPanel, scoreMultiBGPanel.GetComponent<UIPositionsScript>().startPosition, false);
        ITweenMove(scoreBGPanel, scoreBGPanel.GetComponent<UIPositionsScript>().startPosition, false);
        ITweenMove(distanceBGPanel, distanceBGPanel.GetComponent<UIPositionsScript>().startPosition, false);
        ITweenMove(powersPanel, powersPanel.GetComponent<UIPositionsScript>().startPosition, false);
        ITweenMove(pauseButton, pauseButton.GetComponent<UIPositionsScript>().startPosition, false);

    }
    /// <summary>
    /// Same HUD moves as ActivateInGameUIButtons but skips the headstart offer and shows the other
    /// boost buttons straight away.
    /// </summary>
    public void ActivateAllInGameUI()
    {
        boostPositions.SetActive(true);
        ITweenMove(coinBGPanel, coinBGPanel.GetComponent<UIPositionsScript>().finalPosition, false);
        ITweenMove(scoreMultiBGPanel, scoreMultiBGPanel.GetComponent<UIPositionsScript>().finalPosition, false);
        ITweenMove(scoreBGPanel, scoreBGPanel.GetComponent<UIPositionsScript>().finalPosition, false);
        ITweenMove(distanceBGPanel, distanceBGPanel.GetComponent<UIPositionsScript>().finalPosition, false);
        ITweenMove(pauseButton, pauseButton.GetComponent<UIPositionsScript>().finalPosition, false);
        Debug.Log(7);
        ContinueToActivateInGameUIButtons();
    }
    public void ActivateAllMainMenuUI()
    {
        boostPositions.SetActive(false);
        Debug.Log(1);
        // The scale is reset to 1 before the ping-pong pulse towards 1.173071 starts, so a
        // repeated call does not begin from a mid-pulse size.
        playButton.gameObject.transform.localScale = new Vector3(1, 1, 1);
        playButton.SetActive(true);
        iTween.ScaleTo(playButton, iTween.Hash("x", 1.173071, "y", 1.173071, "z", 1.173071, "looptype", iTween.LoopType.pingPong, "speed", 0.7f, "easetype", iTween.EaseType.linear));
        ITweenMove(shopButton, shopButton.GetComponent<UIPositionsScript>().finalPosition, false);
        ITweenMove(gameIcon, gameIcon.GetComponent<UIPositionsScript>().finalPosition, false);
        ITweenMove(settingsButton, settingsButton.GetComponent<UIPositionsScript>().finalPosition, false);
        ITweenMove(missionsButton, missionsButton.GetComponent<UIPositionsScript>().finalPosition, false);
        ITweenMove(comicsButton, comicsButton.GetComponent<UIPositionsScript>().finalPosition, false);

    }
    public void DeactivateAllMainMenuUI()
    {
        boostPositions.SetActive(true);
        playButton.SetActive(false);
        // Hiding the play button also stops its looping scale tween.
        iTween.Stop(playButton);
        ITweenMove(shopButton, shopButton.GetComponent<UIPositionsScript>().startPosition, false);
        ITweenMove(gameIcon, gameIcon.GetComponent<UIPositionsScript>().startPosition, false);
        ITweenMove(comicsButton, comicsButton.GetComponent<UIPositionsScript>().startPosition, false);
        ITweenMove(settingsButton, settingsButton.GetComponent<UIPositionsScript>().startPosition, false);
        ITweenMove(missionsButton, missionsButton.GetComponent<UIPositionsScript>().startPosition, false);
    }
    public void ActivatePauseMenuUI()
    {
        boostPositions.SetActive(false);
        // Pause panel fields are refreshed before it slides in.
        pausePanel.GetComponent<PausePanelScript>().UpdateFields();
        ITweenMove(pausePanel, pausePanel.GetComponent<UIPositionsScript>().finalPosition, false);
    }
    public void DeactivatePauseMenuUI()
    {
        boostPositions.SetActive(true);
        // Uses iTween directly instead of ITweenMove so the arrival callback is DeactivePanel,
        // which turns the panel off rather than enabling button interaction; the other Deactivate
        // menu methods below follow the same pattern.
        iTween.MoveTo(pausePanel, iTween.Hash("x", pausePanel.GetComponent<UIPositionsScript>().startPosition.transform.position.x, "y", pausePanel.GetComponent<UIPositionsScript>().startPosition.transform.position.y, "time", .7f, "oncomplete", "DeactivePanel", "oncompletetarget", gameObject, "oncompleteparams", pausePanel, "easetype", iTween.EaseType.linear));
    }
    public void ActivateSettingsMenuUI()
    {
        ITweenMove(settingsPanel, settingsPanel.GetComponent<UIPositionsScript>().finalPosition, false);
    }
    public void DeactivateSettingsMenuUI()
    {
        iTween.MoveTo(settingsPanel, iTween.Hash("x", settingsPanel.GetComponent<UIPositionsScript>().startPosition.transform.position.x, "y", settingsPanel.GetComponent<UIPositionsScript>().startPosition.transform.position.y, "time", .7f, "oncomplete", "DeactivePanel", "oncompletetarget", gameObject, "oncompleteparams", settingsPanel, "easetype", iTween.EaseType.linear));
    }
    public void ActivateMissionsMenuUI()
    {
        ITweenMove(missionsPanel, missionsPanel.GetComponent<UIPositionsScript>().finalPosition, false);
    }
    public void DeactivateMissionsMenuUI()
    {
        iTween.MoveTo(missionsPanel, iTween.Hash("x", missionsPanel.GetComponent<UIPositionsScript>().startPosition.transform.position.x, "y", missionsPanel.GetComponent<UIPositionsScript>().startPosition.transform.position.y, "time", .7f, "oncomplete", "DeactivePanel", "oncompletetarget", gameObject, "oncompleteparams", missionsPanel, "easetype", iTween.EaseType.linear));
    }
    public void ActivateEndScreenMenuUI()
    {
        
        
        // Total play time accumulates across runs in PlayerPrefs: a stored 550 plus 70 seconds
        // since level load gives 620, which is above 600 and opens the rate panel. Once past 600,
        // every later end screen opens it again.
        float totalTime = PlayerPrefs.GetFloat("TotalTime");
        totalTime +=  Time.timeSinceLevelLoad;
        // The RateUsManager object is looked up by name and only used when it exists in the scene.
        if (totalTime > 600 && GameObject.Find("RateUsManager"))
        {
            GameObject.Find("RateUsManager").GetComponent<RateUsController>().OpenRateUsPanel();
        }
        PlayerPrefs.SetFloat("TotalTime", totalTime);
        boostPositions.SetActive(false);
        ITweenMove(endScreenPanel, endScreenPanel.GetComponent<UIPositionsScript>().finalPosition, false);
    }
    public void DeactivateEndScreenMenuUI()
    {
        boostPositions.SetActive(true);
        iTween.MoveTo(endScreenPanel, iTween.Hash("x", endScreenPanel.GetComponent<UIPositionsScript>().startPosition.transform.position.x, "y", endScreenPanel.GetComponent<UIPositionsScript>().startPosition.transform.position.y, "time", .7f, "oncomplete", "DeactivePanel", "oncompletetarget", gameObject, "oncompleteparams", endScreenPanel, "easetype", iTween.EaseType.linear));
    }
    public void ActivateStoreScreenMenuUI()
    {

        ITweenMove(storeScreenPanel, storeScreenPanel.GetComponent<UIPositionsScript>().finalPosition, false);
    }
    public void DeactivateStoreScreenMenuUI()
    {
        iTween.MoveTo(storeScreenPanel, iTween.Hash("x", storeScreenPanel.GetComponent<UIPositionsScript>().startPosition.transform.position.x, "y", storeScreenPanel.GetComponent<UIPositionsScript>().startPosition.transform.position.y, "time", .7f, "oncomplete", "DeactivePanel", "oncompletetarget", gameObject, "oncompleteparams", storeScreenPanel, "easetype", iTween.EaseType.linear));
    }
}
