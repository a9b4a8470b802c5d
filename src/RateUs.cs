/*
 * Shows a star-rating prompt that pauses the game, and either opens the store page or just records
 * a rating. Opening fills all five stars, picks Turkish or English text and, unless RateUs is
 * already saved as nonzero, sets timeScale to 0 and scales the panel in on unscaled time. Closing
 * sets the static later flag, which blocks further openings and which nothing here sets back, and
 * restores timeScale 1 when the close tween completes. The generic base keeps one static instance
 * per derived type.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsController : RateUsSingleton<RateUsController>
{
    public static bool later = false;
    public string iOSAppID;

    public Text rateUsText;
    public Text okButtonText;
    public string rateUsTextEN;
    public string rateUsTextTR;
    public string okButtonTextEN;
    public string okButtonTextTR;

    public Transform rateButtons;

    public Sprite activeImage;
    public Sprite passiveImage;

    public GameObject rateUsPanel;

    const string AndroidRatingURI = "http://play.google.com/store/apps/details?id={0}";
    const string iOSRatingURI = "itms://itunes.apple.com/us/app/apple-store/{0}?mt=8";

    public int currentRate;

    public void OpenRateUsPanel()
    {
        if (!later)
        {
            SetStar(5);

                if (PlayerPrefs.GetString("CurrentLanguage") == "TR")
                {
                    rateUsText.text = rateUsTextTR;
                    okButtonText.text = okButtonTextTR;
                }
                else
                {
                    rateUsText.text = rateUsTextEN;
                    okButtonText.text = okButtonTextEN;
                }

                if (PlayerPrefs.GetInt("RateUs") == 0)
                {
                    SetTime(false);
                    iTween.ScaleTo(rateUsPanel, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeOutBack, "time", 0.7f, "ignoretimescale", true));
                }

        }
    }


    public void SetStar(int index)
    {
        currentRate = index;

        // Stars before index use activeImage: SetStar(3) lights children 0 to 2 and dims the rest.
        for (int i = 0; i < rateButtons.childCount; i++)
        {
            if (i < index)
                rateButtons.GetChild(i).GetComponent<Image>().sprite = activeImage;
            else
                rateButtons.GetChild(i).GetComponent<Image>().sprite = passiveImage;
        }

    }

    public void CloseRateUsPanel()
    {
        later = true;
        // oncomplete calls SetTime(true) by name through Unity messaging, so the private method is
        // still reached; ignoretimescale lets the tween run while time is stopped.
        iTween.ScaleTo(rateUsPanel, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.linear,
        "oncompletetarget", gameObject, "oncomplete", "SetTime", "oncompleteparams", true, "ignoretimescale", true));
    }

    private void SetTime(bool active)
    {
        if (active)
            Time.timeScale = 1;
        else
            Time.timeScale = 0;
    }

    public void RateIndex()
    {
        // Fewer than five stars only marks the prompt as done; five stars also opens the store
        // page built from this app's identifier.
        if (currentRate < 5)
        {
            PlayerPrefs.SetInt("RateUs", 1);
        }
        else
        {
            string url = AndroidRatingURI.Replace("{0}", Application.identifier);

            if (!string.IsNullOrEmpty(url))
            {
                Debug.Log(url);
                Application.OpenURL(url);
                PlayerPrefs.SetInt("RateUs", 1);
            }
        }

        CloseRateUsPanel();
    }

    void Update(){
        if (Input.GetKeyDown(KeyCode.Space)) {
            OpenRateUsPanel();
        }
        Debug.Log(Time.timeScale);
    }
}
public class RateUsSingleton<Instance> : MonoBehaviour where Instance : RateUsSingleton<Instance>
{

    public static Instance instance;
    public bool isPersistant = false;

    public virtual void Awake()
    {
        // Persistent: the first instance wins and later copies are destroyed. Non-persistent: each
        // new Awake overwrites instance.
        if (isPersistant)
        {
            if (!instance)
                instance = this as Instance;
            else
                DestroyObject(gameObject);

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            instance = this as Instance;
        }
    }
}
