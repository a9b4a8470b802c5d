/*
 * Sets up the Facebook SDK when the object wakes, or reports an app activation if the SDK is
 * already initialized. It also exposes two UI actions: sharing a fixed link, with a callback that
 * logs the result, and opening the platform leaderboard through Unity's Social API.
 */
using System;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.Events;

public class FacebookScript : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        // Init is called with no completion callback; ActivateApp runs only on later Awakes, once
        // initialization has already happened.
        if (!FB.IsInitialized)
        {
            FB.Init();
        }
        else
            FB.ActivateApp();
    }

    #region Share
    public void Share()
    {
        FB.ShareLink(
                new Uri("https://www.lorsatra.example"),
                "Test",
                "For more info",                
                callback: OnShare);
    }

    public void ShowGameCenter()
    {
        Social.ShowLeaderboardUI();
    }

    void OnShare(IShareResult result)
    {
        // A cancelled share and a share with an error both take this branch and are logged as an
        // error.
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("error:"+result.Error);
        }
        else if (!string.IsNullOrEmpty(result.PostId))
        {
            //Print post identifier of the shared content
            Debug.Log(result.PostId);
        }
        else
        {
            // Share succeeded without postID
            Debug.Log("shared");
        }
    }

    #endregion
}
