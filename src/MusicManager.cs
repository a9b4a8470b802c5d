/*
 * Drives background music and its on/off button. CheckMusic reads the stored flag from
 * gameController.gamePref.sfxOnOff, sets the button sprite and localized label, and then starts
 * clip 0 or stops the AudioSource. OnOffSound flips the flag, writes it back to gamePref and
 * updates the same button. FixedUpdate fades the source volume toward 1, starting from the 0 that
 * CheckMusic sets.
 */
using UnityEngine;
using UnityEngine.UI;

using SmartLocalization;

public class MusicManager : MonoBehaviour
{

	private int value;
	public AudioClip[] musics;
	public bool isMusicActive;
	public GameObject onMusicImage;
	public GameObject offMusicImage;
	public Image musicButtonImage;
	public Text musicButtonText;

	public GameControllerScript gameController;
	private LanguageManager languageManager;
	public float volumeValue;

	public void CheckMusic ()
	{
		// Starting at 0 makes FixedUpdate fade the music in again on each check.
		volumeValue = 0f;
		languageManager = LanguageManager.Instance;
		// A value of 1 means on; any other value is treated as off.
		value = gameController.gamePref.sfxOnOff;
		Debug.Log ("Music: " + value);
		if (value == 1) {
			isMusicActive = true;
			musicButtonImage.sprite =onMusicImage.GetComponent<Image>().sprite;

			musicButtonText.text = languageManager.GetTextValue ("SOUNDON");
			
			PlaySound (0);
		} else {
			isMusicActive = false;
			musicButtonImage.sprite =offMusicImage.GetComponent<Image>().sprite;
			musicButtonText.text = languageManager.GetTextValue ("SOUNDOFF");
			GetComponent<AudioSource>().Stop ();
		}

	

	}
	void FixedUpdate(){
		// Volume is applied before the step, so it lags one fixed step behind. Inside FixedUpdate,
		// deltaTime is the fixed step: at 0.02 s each step closes 1% of the gap to 1, so volume
		// goes from 0 to 0.01.
		GetComponent<AudioSource>().volume=volumeValue;
		volumeValue=Mathf.Lerp (volumeValue,1,Time.deltaTime*0.5f);
	}
	/// <summary>
	/// Refreshes the button from the cached value without touching playback.
	/// </summary>
	public void CheckMusicManager ()
	{
		if (languageManager == null) {
			languageManager = LanguageManager.Instance;
		}
		if (value == 1) {
			musicButtonImage.sprite = onMusicImage.GetComponent<Image>().sprite;
			musicButtonText.text = languageManager.GetTextValue ("SOUNDON");
		} else {

			musicButtonImage.sprite = offMusicImage.GetComponent<Image>().sprite;
		
			musicButtonText.text = languageManager.GetTextValue ("SOUNDOFF");
		}
	}

	/// <summary>
	/// Does nothing while music is off, and soundId must be a valid index into musics.
	/// </summary>
	public void PlaySound (int soundId)
	{
		if (isMusicActive) {
			GetComponent<AudioSource>().Stop ();
			GetComponent<AudioSource>().clip = musics [soundId];
			GetComponent<AudioSource>().Play ();
		}
	}

	/// <summary>
	/// Needs languageManager, which only CheckMusic or CheckMusicManager assigns, so one of them
	/// must run first.
	/// </summary>
	public void OnOffSound ()
	{
		if (value == 1) {
			GetComponent<AudioSource>().Stop ();
			GetComponent<AudioSource>().clip = null;
			value = 0;
			gameController.gamePref.sfxOnOff = value;
			isMusicActive = false;
			
			musicButtonImage.sprite = offMusicImage.GetComponent<Image>().sprite;
			musicButtonText.text = languageManager.GetTextValue ("SOUNDOFF");
		} else {
			value = 1;
			gameController.gamePref.sfxOnOff = value;
			isMusicActive = true;
			
			musicButtonImage.sprite = onMusicImage.GetComponent<Image>().sprite;

			musicButtonText.text = languageManager.GetTextValue ("SOUNDON");
			PlaySound (0);
		}
		
	}

}
