/*
 * Shows the stored high score on either a Turkish or an English TextMesh, polling once per second
 * from Start. Until a language is stored, each poll picks one from the supported device culture or
 * the system language, stores "TR" or "ENG" and switches the LanguageManager. Once a language is
 * stored, each poll shows the matching object, hides the other and writes PlayerPrefs HighScore
 * into that object's second child.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class HighScoreTable : MonoBehaviour {
	
	public GameObject textTR;
	public GameObject textEN;

	LanguageManager languageManager;
	// Use this for initialization
	void Start () {
        InvokeRepeating("CheckLanguage", 0f, 1f);
    }
	
	void CheckLanguage()
	{
		languageManager = LanguageManager.Instance;
		SmartCultureInfo currentLanguage = languageManager.GetDeviceCultureIfSupported();
		// With no stored language, a supported device culture is applied and stored, so the next
		// poll shows the text of that language.
		if (PlayerPrefs.GetString ("CurrentLanguage") == null || PlayerPrefs.GetString ("CurrentLanguage")==string.Empty) {
			if (currentLanguage != null) {
				// Only the culture code tr-TR maps to TR; every other supported culture is stored
				// as ENG.
				PlayerPrefs.SetString ("CurrentLanguage", currentLanguage.languageCode == "tr-TR" ? "TR" : "ENG");
				languageManager.ChangeLanguage (currentLanguage);
			} else if (Application.systemLanguage == SystemLanguage.Turkish) {
				SmartCultureInfo cultureTr = new SmartCultureInfo ("tr-TR", "Turkish", "Turkish", false);
				PlayerPrefs.SetString ("CurrentLanguage", "TR");
				languageManager.ChangeLanguage (cultureTr);
			} else {
				SmartCultureInfo cultureEn = new SmartCultureInfo ("en", "Turkish", "Turkish", false);
				PlayerPrefs.SetString ("CurrentLanguage", "ENG");
				languageManager.ChangeLanguage (cultureEn);
			}
		} else {
			// Any other stored value leaves both text objects unchanged.
			switch (PlayerPrefs.GetString ("CurrentLanguage")) {

                case "TR":
				textTR.SetActive (true);
				textEN.SetActive (false);
                    textTR.transform.GetChild(1).GetComponent<TextMesh>().text = PlayerPrefs.GetInt ("HighScore").ToString();
				break;
			case "ENG":
				textTR.SetActive (false);
				textEN.SetActive (true);
                    textEN.transform.GetChild(1).GetComponent<TextMesh>().text = PlayerPrefs.GetInt ("HighScore").ToString();
				break;
			}
		}
	}
	
	void FixedUpdate () {
		
	}
}
