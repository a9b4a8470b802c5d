/*
 * Loads player progress from a JSON file, GamePref.dat, in the persistent data folder at Start, or
 * builds a fresh GamePref if the file is missing or unreadable. On OnDestroy it writes the
 * progress back with the current time as the last login. GameControllerScript runs each game: it
 * starts a run by copying boost durations and the mission multiplier into PlayerController, and it
 * pauses and then resumes after a 4-second delay. At the end of a run it offers a continue paid
 * with gems or an ad, then shows the end screen with the high score and coins. A save whose
 * shouldReplay flag is true makes Start launch a run at once instead of the main menu, and Retry
 * is what sets that flag. Menu buttons switch panels through UIManager, in-game boost buttons
 * spend counts held in gamePref, and TimeCheck decides on load whether the letter word is kept or
 * replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

/// <summary>
/// Everything in this class is saved as a whole through JsonUtility, so each public field here
/// becomes part of GamePref.dat.
/// </summary>
[Serializable]
public class GamePref
{
    public bool shouldReplay;
    
    public int highscore;
    public int soundOnOff = 1;//1 is on 0 is off
    public int sfxOnOff = 1;//1 is on 0 is off
    public bool facebookLiked;

    public int gemCount;
    public int coinCount;

    public int headStartBoostCount;
    public int slowMotionBoostCount;
    public int coinBoostCount;
    public int shieldBoostCount;
    
    public int missionLevel = 1;

    //Boost levels

    public int coinBoostLevel;
    public int acceleratorBoostLevel;
    public int invisibleBoostLevel;
    public int magnetBoostLevel;
    public int slowMotionBoostLevel;
    public int luckBoostLevel;

    //Boost upgrade costs
    public int headStartBoostCost = 3000;
    public int slowMotionBoostCost = 2000;
    public int coinBoostCost = 2000;
    public int shieldBoostCost = 1750;
    /// <summary>
    /// Five upgrade prices, rising from 750 to 80000.
    /// </summary>
    public int[] boostCosts = new int[5] { 750, 1500, 4500, 16000, 80000 };
    //Boost durations
    public float coinBoostDuration;
    public float acceleratorBoostDuration;
    public float invisibleBoostDuration;
    public float magnetBoostDuration;
    public float slowMotionBoostDuration;

    //Letters
    public string currentWord;
    public bool wordCompleted;

    //Date
    public string lastLogin;

    //Default boost duration
    public float defDuration = 10f;

    /// <summary>
    /// Used by Start for both a missing and an unreadable save: it sets all five boost durations to
    /// defDuration (10 unless changed) and zeroes gems and coins.
    /// </summary>
    public void InitializeBoostDurations()
    {
        Debug.Log(defDuration);
        coinBoostDuration = defDuration;
        acceleratorBoostDuration = defDuration;
        invisibleBoostDuration = defDuration;
        magnetBoostDuration = defDuration;
        slowMotionBoostDuration = defDuration;
        gemCount = 0;
        coinCount = 0;
    }
}

public class GameControllerScript : MonoBehaviour
{
    public GameObject blackBoxCanvas;
    public GameObject highScorePanel;

    public CountDownScript countDownScript;
    public UIManager UIManager;

    public Animator playerAnimator; 

    /// <summary>
    /// Replaced in Start by the loaded or fresh save; LetterSystem also writes the current word and
    /// completion flag into it, and OnDestroy serialises it.
    /// </summary>
    public GamePref gamePref;

    
    //Pause
    private float currentTimeScale;

    //Script References
    public PlayerController playerControllerScript;
    public CameraSmoothFollow cameraScript;


    [Header("End Screen Params")]
    public GameObject endScreen;
    public Text endGameHighScore;
    public Text endGameScore;
    public Text endGameKmText;
    public Text endGameCoinText;

    [Header("InGame Params")]
    public Text inGameScoreMultText;
    public GameObject headStartTrigger;
    public GameObject newHighScore;
    public GameObject ingamePanel;

    [Header("Menu Panels")]
    public GameObject missionPanel;
    public GameObject mainMenuPanel;
    public GameObject settingsPanel;
    public GameObject storePanel;
    public GameObject preEndPanel;
    public GameObject loadingPanel;
    public GameObject pauseScreen;
    
    [SerializeField]
    private int gemIncrement = 2;

    public GameObject topDownButton;
    public GameObject slowMotionBoostButton;
    public GameObject useGemButton;
    public GameObject showAdButton;
    
    public Text gemConsumptionText;
    public string gemText;
    /// <summary>
    /// Gem price of the next continue: it starts at 1 and rises by gemIncrement after each paid
    /// continue, so with the default of 2 the prices run 1, 3, 5 and so on.
    /// </summary>
    [SerializeField]
    private int gemConsumption =1;

    
    /// <summary>
    /// When set, UseSlowmotion reports slowTimeMissionId to missionManager; shieldMissionActivated
    /// does the same for UseShield.
    /// </summary>
    public bool slowTimeMissionActivated;
    public bool shieldMissionActivated;

    public int slowTimeMissionId;
    public int shieldMissionId;


    private void Awake()
    {
        Debug.Log(Application.persistentDataPath);
        
        adWatched = false;
        Time.timeScale = 1;
        Application.targetFrameRate = 60;
        playerAnimator.SetTrigger("idle");
        UIManager.CheckLanguage();
        // Caches the label's original text so PreEndGame can put the current gem price in front of
        // it each time, rather than stacking numbers.
        gemText = gemConsumptionText.text;

    }

    // Use this for initialization
    void Start ()
    {
        Debug.Log(Application.persistentDataPath);
        if (File.Exists(Application.persistentDataPath + "/GamePref.dat"))
        {
            try
            {
                string json = File.ReadAllText(Application.persistentDataPath + "/GamePref.dat");
                gamePref = JsonUtility.FromJson<GamePref>(json);

                // Runs only after the save is parsed, because it reads gamePref.lastLogin and may
                // write a new word into gamePref.
                TimeCheck();
                
                //if player has already played a game before then show him appropriate panel.
                if (gamePref.shouldReplay)
                {
                    // A run saved with shouldReplay set skips the main menu entirely.
                    StartGame();
                    gamePref.shouldReplay = false;
                }
                else
                    UIManager.ActivateAllMainMenuUI();
            }
            catch (Exception e)
            {
                // An unreadable save is logged and replaced by a fresh one, as when there is none.
                Debug.LogException(e);
                gamePref = new GamePref();
                gamePref.InitializeBoostDurations();
                // GenerateWord stores the word in its gameController's gamePref, so the new save
                // is assigned first.
                letterSystem.GenerateWord();
                UIManager.ActivateAllMainMenuUI();
            }
        }
        else
        {
            gamePref = new GamePref();
            gamePref.InitializeBoostDurations();
            letterSystem.GenerateWord();
            UIManager.ActivateAllMainMenuUI();
            // The game version is stored only when no save file exists.
            PlayerPrefs.SetString("gameVersion", Application.version);
            Debug.Log(PlayerPrefs.GetString("gameVersion"));

        }
        // Cleared in every case, so the save written by OnDestroy replays only if Retry sets the
        // flag again later.
        gamePref.shouldReplay = false;
        // Both managers are looked up by object name; if either object is missing, GetComponent is
        // called on null and throws.
        GameObject.Find("MusicManager").GetComponent<MusicManager>().CheckMusic();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().CheckSound();
    }

    /// <summary>
    /// The flag travels in the save written by OnDestroy, so the next Start begins a run directly.
    /// </summary>
    public void Retry()
    {
        gamePref.shouldReplay = true;
        loadingPanel.SetActive(true);
    }
    /// <summary>
    /// Shows the same loading panel but leaves shouldReplay false, so the next Start opens the main
    /// menu.
    /// </summary>
    public void RestartLevel()
    {
        loadingPanel.gameObject.SetActive(true);
    }

    //Start #############################################################################
    //GAMECONTROLLER PART

    //Pauses game
    public void PauseLevel()
    {
        // The time scale is stored and then set to 1 rather than 0, so coroutines and
        // WaitForSeconds keep running; isPlaying is cleared and the animator speed is set to 0
        // instead.
        currentTimeScale = Time.timeScale;
        Time.timeScale = 1;
        playerControllerScript.isPlaying = false;
        UIManager.DeactivateAllInGameUI();
        UIManager.ActivatePauseMenuUI();
        playerAnimator.speed = 0f;
    }

    public void StartCountDown()
    {
        UIManager.DeactivatePauseMenuUI();
        countDownScript.StartCountdown();
    }

    //Continues game
    public void ContinueLevel()
    {
        // Time scale is forced to 1 so the 4-second wait in PauseDelay_CR lasts four real seconds
        // while the ContinuePanel animation plays.
        currentTimeScale = 1f;
        StartCoroutine(PauseDelay_CR());
        Time.timeScale = currentTimeScale;
        pauseScreen.SetActive(false);
        GameObject.Find("ContinuePanel").GetComponent<ContinueLevelController>().StartAnimation();
    }

    //counter after pausing game
    IEnumerator PauseDelay_CR()
    {
        // Play, the in-game panel and the animation come back only after this wait.
        yield return new WaitForSeconds(4f);
        playerControllerScript.isPlaying = true;
        ingamePanel.SetActive(true);
        UIManager.ActivateAllInGameUI();
        playerAnimator.speed = 1f;
    }

    public void UpdateUIButtonsOnCrash()
    {
        UIManager.DeactivateAllInGameUI();
    }

    public void HighScoreCheck()
    {
        // A missing HighScore key reads as 0, so on a first run any positive score is stored.
        if (playerControllerScript.playerScore > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", (int)playerControllerScript.playerScore);
            Debug.Log("Set highScore");
        }
    }

    public void PreEndGame()
    {
        // With gemConsumption at 3 the label reads "3 " followed by the cached original text.
        gemConsumptionText.text = gemConsumption + " " + gemText;
        preEndPanel.GetComponent<PreEndScreenTimer>().enabled = true;
        preEndPanel.GetComponent<PreEndScreenTimer>().StartTimer();
        // The gem button is usable only when the gems cover the price; for example, 2 gems against
        // a price of 3 disables it.
        if (gamePref.gemCount < gemConsumption)
        {
            useGemButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            useGemButton.GetComponent<Button>().interactable = true;
        }

        // Once adWatched is true, the ad continue is greyed out; Awake resets the flag to false.
        if (adWatched)
        {
            showAdButton.GetComponent<Button>().interactable = false;

        }
        else
        {
            showAdButton.GetComponent<Button>().interactable = true;
        }
        
        
        preEndPanel.SetActive(true);
        Debug.Log("Pre End Game");
    }
    //Ends the game
    public void EndGame()
    {
        // The crash-ad counter advances, and may show an ad, before the end screen is built.
        SetCrashAd();
        preEndPanel.SetActive(false);
        preEndPanel.GetComponent<PreEndScreenTimer>().enabled = false;
        bool newHighscore = false;
        //get score
        int scoreToDisplay = (int)playerControllerScript.playerScore;
        //check if high score is new
        if (scoreToDisplay > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", scoreToDisplay);
            Debug.Log("new highscore");
            gamePref.highscore = scoreToDisplay;
            newHighscore = true;
        }
        // The displayed best comes from the save file, not from PlayerPrefs.
        endGameHighScore.text = gamePref.highscore.ToString();
        endGameScore.text = scoreToDisplay.ToString();
        endGameKmText.text = playerControllerScript.km.ToString();

        int gainedCoin = playerControllerScript.coinCollected;
        // Run coins are added to the saved total here, so they persist when OnDestroy writes the
        // save.
        gamePref.coinCount += gainedCoin;
        endGameCoinText.text = gainedCoin.ToString();

        // On a record the high-score panel shows the score in its first child Text, and the end
        // screen waits for a later CheckActivateEndScreenMenuUI call; otherwise that call happens
        // at once.
        if (newHighscore)
        {
            highScorePanel.transform.GetChild(0).GetComponent<Text>().text = scoreToDisplay.ToString();
            highScorePanel.SetActive(true);
        }
        else
        CheckActivateEndScreenMenuUI();
    }

    public void CheckActivateEndScreenMenuUI()
    {
        highScorePanel.SetActive(false);
        // If the player got a black box, its canvas is shown first, and ActivateEndScreenMenuUI
        // then closes it and opens the end menu.
        if (playerControllerScript.gotBlackBox)
        {
            blackBoxCanvas.SetActive(true);
        }
        else
            UIManager.ActivateEndScreenMenuUI();
    }

    public void ActivateEndScreenMenuUI()
    {
        blackBoxCanvas.SetActive(false);
            UIManager.ActivateEndScreenMenuUI();
    }
    //Start #############################################################################
    //MAIN MENU PART

    public void ToStore()
    {
        // Loads the scene at build index 3.
        SceneManager.LoadScene(3);
    }

    //Activates mission panel
    public MissionPanelScript mps;
    public void ShowMissions()
    {
        // Mission fields are refreshed before the panel becomes visible.
        mps.UpdateFields();
        UIManager.DeactivateAllMainMenuUI();
        UIManager.ActivateMissionsMenuUI();
    }

    public void ShowMenuFromMissions()
    {
        UIManager.ActivateAllMainMenuUI();
        UIManager.DeactivateMissionsMenuUI();
    }

    public void ShowMenuFromSettings()
    {
        UIManager.ActivateAllMainMenuUI();
        UIManager.DeactivateSettingsMenuUI();
    }

    //Activates Settings panel
    public void ShowSettings()
    {
        UIManager.DeactivateAllMainMenuUI();
        UIManager.ActivateSettingsMenuUI();
    }

    //Start the game mechanics 
    public void StartGame()
    {
        // The controller is enabled and boost values are copied in before any run flags are set,
        // so the run starts with the saved durations.
        playerControllerScript.enabled = true;
        //InGame Boost initializations
        InitializeBoostVariables();
        UIManager.DeactivateAllMainMenuUI();
        playerControllerScript.headstartTimeflag = true;
        cameraScript.inception = true;
        cameraScript.isPlaying = true;
        playerControllerScript.playerAnimator.SetTrigger("run");
        playerControllerScript.isPlaying = true;
        playerControllerScript.disableInput = true;
    }

    public void EnableIngamePanel()
    {
        ingamePanel.SetActive(true);
        UIManager.ActivateInGameUIButtons();
    }

    //Set variables after all data has been loaded.
    void InitializeBoostVariables()
    {
        playerControllerScript.acceleratorDuration = gamePref.acceleratorBoostDuration;
        playerControllerScript.coinBoostDuration = gamePref.coinBoostDuration;
        playerControllerScript.invisibilityDuration = gamePref.invisibleBoostDuration;
        playerControllerScript.magnetDuration = gamePref.magnetBoostDuration;
        playerControllerScript.slowMotionDuration = gamePref.slowMotionBoostDuration;

        // The shield duration is a fixed 7 seconds and is not taken from the save.
        playerControllerScript.shieldBoostDuration = 7f;

        // The mission level is both the shown and the applied score multiplier; for example,
        // missionLevel 3 gives the label "x3" and highscoreMult 3.
        inGameScoreMultText.text ="x" +  gamePref.missionLevel;
        playerControllerScript.highscoreMult = gamePref.missionLevel;

    }

    //Check variables and save data when game is closed.
    void OnDestroy()
    {
        if (!gamePref.shouldReplay)
        {
            gamePref.shouldReplay = false;
        }
        // Stored in the device's current date format; TimeCheck reads it back with
        // DateTime.TryParse.
        gamePref.lastLogin = DateTime.Now.ToString();
        // Overwrites the whole file with the current state on every destroy.
        File.WriteAllText(Application.persistentDataPath + "/GamePref.dat", JsonUtility.ToJson(gamePref));
    }

    //Activates store panel
    public void ShowStore()
    {
        mainMenuPanel.SetActive(false);
        storePanel.SetActive(true);
    }

    //Back to main menu from store panel
    public void BackToMainMenuFromStore()
    {
        mainMenuPanel.SetActive(true);
        storePanel.SetActive(false);
    }

    //Consumes gem and gives chance to continue
    public void ConsumeGemAndContinue()
    {       
        Debug.Log("gem count : " + gamePref.gemCount);
        // Without enough gems nothing happens. For example, 10 gems at a price of 1 leaves 9 and
        // raises the price to 3; the next continue leaves 6 and raises it to 5.
        if (gemConsumption <= gamePref.gemCount)
        {
            gamePref.gemCount -= gemConsumption;
            cameraScript.ContinueToPlay();
            playerControllerScript.ContinueToPlay(false);
            preEndPanel.SetActive(false);
            UIManager.ActivateAllInGameUI();

            gemConsumption+=gemIncrement;
        }
    }

    //Watches rewarded video and gives a chance to continue
    public void WatchVideo(bool forContinue)
    {
        // isAdv is cleared here and set in WatchCrashAd before the same ShowAd call; forContinue
        // is passed through unchanged.
        GetComponent<UnityAdsInitializer>().isAdv = false;
        GetComponent<UnityAdsInitializer>().ShowAd(forContinue);
    }

    //Displays video ad when player gets crashed.
    public void WatchCrashAd()
    {
        GetComponent<UnityAdsInitializer>().isAdv = true;
        GetComponent<UnityAdsInitializer>().ShowAd(false);
    }

    public void SetCrashAd()
    {
        int playerAdCount;
        // With NoAds set to 1 the method returns before the counter is read, so the count stops
        // advancing.
        if (PlayerPrefs.GetInt("NoAds") == 1)
        {
            return;
        }

        playerAdCount = PlayerPrefs.GetInt("AdCount");
        // The count is checked before it is raised. Up to 10 there are no ads, from 11 to 60 an ad
        // plays on multiples of 5 (15, 20 … 60), and above 60 on multiples of 3 (63, 66 …).
        if (playerAdCount > 10)
        {
            if (playerAdCount <= 60 && playerAdCount % 5 == 0)
            {
                WatchCrashAd();

            }
            else if (playerAdCount > 60 && playerAdCount % 3 == 0)
            {
                WatchCrashAd();
            }
        }

        // Raised on every call that passes the NoAds check, whether or not an ad played.
        PlayerPrefs.SetInt("AdCount", playerAdCount + 1);

    }

    public bool adWatched;
    /// <summary>
    /// Same resume steps as a paid gem continue, but with no cost and no price increase.
    /// </summary>
    public void WatchAndContinue()
    {
        cameraScript.ContinueToPlay();
        playerControllerScript.ContinueToPlay(false);
        preEndPanel.SetActive(false);
        UIManager.ActivateAllInGameUI();
    }


    //Continues level after watching rewarded video
    public void ContinueLevelAfterVideo()
    {

        // Like ContinueLevel, but after the 4-second wait it resumes through ContinueToPlay and
        // closes the pre-end panel.
        currentTimeScale = 1f;
        StartCoroutine(AfterVideoDelay_CR());
        Time.timeScale = currentTimeScale;
        pauseScreen.SetActive(false);
        GameObject.Find("ContinuePanel").GetComponent<ContinueLevelController>().StartAnimation();

    }

    //Video watching counter
    IEnumerator AfterVideoDelay_CR()
    {
        yield return new WaitForSeconds(4f);
        cameraScript.ContinueToPlay();
        playerControllerScript.ContinueToPlay(false);
        preEndPanel.SetActive(false);
        UIManager.ActivateAllInGameUI();
    }

    //Grants one gem.
    public void WatchAndEarnGem()
    {
        gamePref.gemCount+=1;
    }

    //Use shield boost button in game
    public void UseShield()
    {
        // Mission progress is reported first when that mission is active; then the count drops by
        // one, the shield is granted and the shield UI is refreshed.
        if (shieldMissionActivated)
        {
            missionManager.UpdateAndCheckMissionParameter(shieldMissionId);
        }

            gamePref.shieldBoostCount -= 1;
            playerControllerScript.GotShieldBoost(true);
            UIManager.UpdateShieldUI();
    }
    public MissionManager missionManager;
    public MusicManager musicManager;

    //Use slowmotion boost button in game
    public void UseSlowmotion()
    {
        if (slowTimeMissionActivated)
        {
            missionManager.UpdateAndCheckMissionParameter(slowTimeMissionId);
        }

        gamePref.slowMotionBoostCount -= 1;
        playerControllerScript.gotSlowmotion = true;
        UIManager.UpdateSlowmotionUI();
    }

    //Use headstart boost button in game
    public void UseHeadStart()
    {
        gamePref.headStartBoostCount -= 1;
        // HeadstartDisabler turns this object off again when the player reaches it with an active
        // headstart.
        headStartTrigger.SetActive(true);
        playerControllerScript.UseHeadStart();
        UIManager.UpdateHeadstartUI();
        // Button activation stays stopped during the headstart; HeadstartDisabler resumes it with
        // ContinueToActivateInGameUIButtons.
        UIManager.StopContinueToActivateInGameUIButtons();
    }

    //Use coin doubler button in game
    public void UseCoinDoubler()
    {
        gamePref.coinBoostCount -= 1;
        playerControllerScript.GotCoinBoost(true);
        UIManager.UpdateCoinBoostUI();
    }

    //Activates slowmotion button when it is ready to use
    public void ActivateSlowMotionButton()
    {
        slowMotionBoostButton.GetComponent<Button>().interactable = true;
    }

    //Activates coin doubler button when it is ready to use
    public void ActivateCoinDoublerButton()
    {
        UIManager.coinDoublerButton.GetComponent<Button>().interactable = true;
    }

    public void ActivateShieldButton()
    {
        UIManager.shieldButton.GetComponent<Button>().interactable = true;
    }

    //Letter systems
    public LetterSystem letterSystem;

    public void TimeCheck()
    {

        string lastLogin = gamePref.lastLogin;
        // A null string, or one the device's current format can't read, gives DateTime.MinValue,
        // a huge difference and a new word.
        DateTime lastLoginDate;
        DateTime.TryParse(lastLogin, out lastLoginDate);
        DateTime currentDate = DateTime.Now;

        //Check whether date changed since last login
        int dayDifference = (int)currentDate.Subtract(lastLoginDate).TotalDays;

        if (dayDifference >= 1)
        {
            // A new word also clears both completion flags and resets the saved LetterIndex to 0.
            letterSystem.GenerateWord();
            gamePref.wordCompleted = false;
            letterSystem.isWordCompleted = false;
            PlayerPrefs.SetInt("LetterIndex", 0);
        }
        else
        {
            // The saved word is restored from gamePref.currentWord; it is shown fully coloured if
            // it was completed, and otherwise LetterIndex is reloaded.
            letterSystem.SetCurrentWord(gamePref.wordCompleted);
        }
}


    public void OpenComicsScene()
    {
        // Loads the scene at build index 2.
        SceneManager.LoadScene(2);
    }
}
