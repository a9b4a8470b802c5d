/*
 * Swaps this Text to the Turkish description when the saved language is TR, or, with no saved
 * language, when the system language is Turkish; otherwise the Text keeps whatever it already
 * shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComicSceneLocalization : MonoBehaviour {

    public string descTR;
    public string descEN;

    void Awake()
    {
        if(PlayerPrefs.GetString("CurrentLanguage") != null && PlayerPrefs.GetString("CurrentLanguage") != string.Empty)
        {
            switch (PlayerPrefs.GetString("CurrentLanguage"))
            {
                case "TR":
                    GetComponent<Text>().text = descTR;
                    break;

                default:
                    break;
            }   
        }

        else
        {
            if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                GetComponent<Text>().text = descTR;
            }

            else
            {
            }
        }
    }
}
