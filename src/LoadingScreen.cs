/*
 * Shows a loading bar on Awake, in the saved or system language, then fills it over lerpingTime
 * real seconds while game time is frozen, and at the end restores time and loads a scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    public Text loadingText;
    public float totalWidth;

    public float timer;
    public Image filledImage;
    public GameObject loadingCursor;

    public Text timerText;

    public bool anim;

    public float startTime;
    public float lerpingTime;

    public bool isMenu;

    void Awake()
    {
        if (PlayerPrefs.GetString("CurrentLanguage") != null && PlayerPrefs.GetString("CurrentLanguage") != string.Empty)
        {
            switch (PlayerPrefs.GetString("CurrentLanguage"))
            {
                case "TR":
                    loadingText.text = "YÜKLENİYOR...";
                    break;
                default:
                    loadingText.text = "LOADING...";
                    break;
            }

        }
        else
        {
            if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                loadingText.text = "YÜKLENİYOR...";
            }
            else
            {
                loadingText.text = "LOADING...";
            }
        }

        timerText.text = "%0";
        LoadScene("Dummy");
    }

    void Update()
    {

    }

    public void LoadScene(string targetLevel)
    {
        // Time is frozen, so progress is measured with realtimeSinceStartup, which keeps advancing
        // at timeScale 0.
        Time.timeScale = 0f;
        transform.GetChild(0).gameObject.SetActive(true);
        startTime = Time.realtimeSinceStartup;
        anim = true;
        StartCoroutine(TimeIndependentLerp(targetLevel));
    }

    IEnumerator TimeIndependentLerp(string targetLevel)
    {
        while (anim)
        {
            timer = (Time.realtimeSinceStartup - startTime) / lerpingTime;
            filledImage.fillAmount = timer;
            // Maps progress 0..1 to x from -510 to 510 (timer 0.5 gives 0), matching a
            // 1020-unit-wide bar; timer can pass 1 on the last frame.
            loadingCursor.GetComponent<RectTransform>().anchoredPosition = new Vector2(timer * 1020 - 510, 0);

            if (isMenu)
            {
                // In the menu, music fades out with progress; the camera is found by name on every
                // frame.
                GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = 1f - timer;
            }

            timerText.text = "%" + Mathf.Clamp((int)(timer * 100), 0, 100);
            if (Time.realtimeSinceStartup - startTime >= lerpingTime)
            {
                startTime = Time.realtimeSinceStartup;
                Time.timeScale = 1;
                // Loads build index 1; startTime was reset just before, at the same moment time is
                // restored.
                SceneManager.LoadScene(1);
            }
            yield return 0;
        }
    }
}
