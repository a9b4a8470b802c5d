/*
 * Keeps the sound-effect on/off state and its button. CheckSound loads the flag from
 * gameController.gamePref.soundOnOff and updates the sprite and localized label, OnOffSound flips
 * the flag and writes it back, and PlaySound plays a clip only while the flag is on.
 */
using UnityEngine;
using UnityEngine.UI;

using SmartLocalization;

public class SoundManager : MonoBehaviour
{

	private int value;
	public AudioClip[] sounds;
	public bool isSoundActive;
	public GameObject onSoundImage;
	public GameObject offSoundImage;
	public Image soundButtonImage;
	public Text soundButtonText;

	public GameControllerScript gameController;
	private LanguageManager languageManager;

	public void CheckSound ()
	{
		languageManager = LanguageManager.Instance;
		value = gameController.gamePref.soundOnOff;
		// A value of 1 means on; any other value is treated as off.
		if (value == 1) {
			isSoundActive = true;
			
			soundButtonImage.sprite = onSoundImage.GetComponent<Image>().sprite;

			soundButtonText.text = languageManager.GetTextValue ("SFXON");
		} else {
			isSoundActive = false;
			soundButtonImage.sprite = offSoundImage.GetComponent<Image>().sprite;
			soundButtonText.text = languageManager.GetTextValue ("SFXOFF");
		}

	}

	/// <summary>
	/// Only refreshes the button from the cached value and never changes it. Before CheckSound has
	/// run, value is 0, so the off state shows.
	/// </summary>
	public void CheckSoundManager ()
	{
		if (languageManager == null) {
			languageManager = LanguageManager.Instance;
		}
		if (value == 1) {
			soundButtonImage.sprite =onSoundImage.GetComponent<Image>().sprite;
			soundButtonText.text = languageManager.GetTextValue ("SFXON");
		} else {
			soundButtonImage.sprite =offSoundImage.GetComponent<Image>().sprite;
			soundButtonText.text = languageManager.GetTextValue ("SFXOFF");
		}
	}

	/// <summary>
	/// soundId must be a valid index into sounds.
	/// </summary>
	public void PlaySound (int soundId)
	{
		if (isSoundActive == true) {
			GetComponent<AudioSource>().Stop ();
			GetComponent<AudioSource>().clip = sounds [soundId];
			GetComponent<AudioSource>().Play ();
		}
	}

	/// <summary>
	/// Uses languageManager, so CheckSound or CheckSoundManager must have run first.
	/// </summary>
	public void OnOffSound ()
	{
		if (value == 1) {

			Debug.Log ("kapa");
			value = 0;	
			gameController.gamePref.soundOnOff = value;
			isSoundActive = false;
			soundButtonImage.sprite =offSoundImage.GetComponent<Image>().sprite;
			soundButtonText.text = languageManager.GetTextValue ("SFXOFF");
		} else {
			value = 1;
			gameController.gamePref.soundOnOff = value;
			isSoundActive = true;
			soundButtonImage.sprite = onSoundImage.GetComponent<Image>().sprite;

			soundButtonText.text = languageManager.GetTextValue ("SFXON");
		}

	}

}
