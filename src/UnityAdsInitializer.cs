using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Starts Unity Ads and plays rewarded videos for coins, gems or a continue, routing the result
/// through HandleShowResult.
/// </summary>
public class UnityAdsInitializer : MonoBehaviour
{
    [SerializeField]
    string androidGameId = "YOUR_ANDROID_GAME_ID";
    [SerializeField]
    string iosGameId = "YOUR_IOS_GAME_ID";
    [SerializeField]
    private bool testMode;

    ShowOptions options;
    public bool isReady;
    public bool isClicked;
    public bool forContinue;
    public bool forCoin;
    public GameObject watchVideoButton;
    public bool isAdv;
    public StorePanelScript storePanelScript;

    void Start()
    {
        isAdv = false;
        isClicked = false;
        // The serialized testMode value is overwritten here, so ads always start in live mode.
        testMode = false;
        // The Android id is used on every platform.
        string gameId = androidGameId;
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId, testMode);
        }
        options = new ShowOptions();
        options.resultCallback = HandleShowResult;

    }
    void Update()
    {

    }
    /// <summary>
    /// The pre-end countdown is switched off before the ad so the run is not ended while the video
    /// plays.
    /// </summary>
    public void ShowAd(bool forContinue)
    {
        forCoin = false;
        this.forContinue = forContinue;
            if (isReady)
            {
            GetComponent<GameControllerScript>().preEndPanel.GetComponent<PreEndScreenTimer>().enabled = false;
            Advertisement.Show(options);
            }
    }
    /// <summary>
    /// Clearing isAdv makes sure HandleShowResult grants the reward; clearing forContinue keeps an
    /// earlier continue ad from ending a run when this one is skipped.
    /// </summary>
    public void ShowAdForCoin()
    {
        isAdv = false;
        forContinue = false;
        forCoin = true;
        if (isReady)
        {
           
            Advertisement.Show(options);
        }

    }
    /// <summary>
    /// Polls readiness every physics step; the watch button shows while an ad is ready and the gem
    /// reward has not yet been claimed, and hides while none is ready.
    /// </summary>
    void FixedUpdate()
    {
        if (Advertisement.IsReady())
        {
            isReady = true;
            if (isClicked)
            {
                watchVideoButton.SetActive(false);
            }
            else
            {
                watchVideoButton.SetActive(true);
            }
        }
        else
        {
            
            isReady = false;
            watchVideoButton.SetActive(false);
        }
    }
    void HandleShowResult(ShowResult result)
    {
        Debug.Log(result);
        // When isAdv is set, no reward is granted whatever the result.
        if (isAdv)
        {
            
        }
        else
        {
            switch (result)
            {
                case ShowResult.Finished:
                    if (forCoin)
                    {
                        int coin = GetComponent<GameControllerScript>().gamePref.coinCount;

                        // Grants 500 coins and counts the store's coin text from the old total
                        // to the new one; for example 1200 gives 1700.
                        GetComponent<GameControllerScript>().gamePref.coinCount = coin + 500;
                        storePanelScript.UpdateCoin(coin + 500, coin);
                    }
                    else if (forContinue)
                    {
                        GetComponent<GameControllerScript>().adWatched = true;
                        GetComponent<GameControllerScript>().WatchAndContinue();
                    }
                    else
                    {
                        // isClicked keeps the watch-video button hidden after a gem reward has
                        // been given.
                        isClicked = true;
                        GetComponent<GameControllerScript>().WatchAndEarnGem();
                    }


                    break;
                case ShowResult.Skipped:
                    // Skipping a continue ad ends the run; skipped coin or gem ads simply give
                    // nothing.
                    if (forContinue)
                    {
                        GetComponent<GameControllerScript>().EndGame();
                    }
                    break;
                case ShowResult.Failed:
                    Debug.Log("Video failed to show.");
                    // A continue ad that failed gives the pre-end countdown back.
                    if (forContinue)
                    {
                        GetComponent<GameControllerScript>().preEndPanel.GetComponent<PreEndScreenTimer>().enabled = true;
                    }
                    break;
            }
        }
    }
}
