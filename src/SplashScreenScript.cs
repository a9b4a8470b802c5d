/*
 * Waits two seconds, then loads scene 1 if the ShowComic flag is 1; otherwise it sets the flag and
 * loads scene 2, so scene 2 shows only until the flag is stored.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashScreenScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
        StartCoroutine(Delay(2));
    }

    IEnumerator Delay(float delay)
    {
        yield return new WaitForSeconds(delay);
        int shouldShowComic = PlayerPrefs.GetInt("ShowComic");

            if (shouldShowComic == 1)
            {
                SceneManager.LoadScene(1);
            }
            else
            {
                PlayerPrefs.SetInt("ShowComic", 1);
                SceneManager.LoadScene(2);
            }
    }
}
