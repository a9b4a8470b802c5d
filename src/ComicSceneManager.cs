/*
 * Runs a comic sequence of sprite pages loaded from Resources at comics/<n>_, with nine caption
 * groups whose text fades along with the pages. NextComic starts a cross-fade. Update fades the
 * page image out, swaps in the next sprite and fades it back in. Each fixed step, FixedUpdate
 * calls CheckInnerTexts, which hides every caption group during the fade-out and then shows the
 * one group that matches comicIndexText. The next button stays non-interactable from NextComic
 * until the new page is fully opaque. At page 12, NextComic calls StartGame instead, which reports
 * progress, fades the camera audio and shows the loading panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComicSceneManager : MonoBehaviour {
	public Button nextButton;
	public Button skipButton;
	public Image nextComicImageUI, prevComicImageUI;
	/// <summary>
	/// Page currently shown, counting from 1. Update raises it only once the old page has fully
	/// faded out, so during a fade it still names the outgoing page.
	/// </summary>
	public int comicIndex;
	/// <summary>
	/// Caption step. NextComic raises it at once, so it runs ahead of comicIndex during a fade, and
	/// CheckInnerTexts reads it to pick the visible caption group.
	/// </summary>
	public int comicIndexText;
	/// <summary>
	/// Page-image fade phases used by Update: fadeOut runs first and its completion sets fadeIn.
	/// While fadeOut is set, CheckInnerTexts also hides every caption group.
	/// </summary>
	bool fadeIn,fadeOut;
	public GameObject loadingPanel;
	/// <summary>
	/// Must have at least nine children, because CheckInnerTexts reads indices 0 to 8 and each
	/// child is a group of Text objects.
	/// </summary>
	public Transform textPack;
	public Transform imagePack;
	/// <summary>
	/// Alpha change per second for both the page image and the captions. A full fade takes
	/// 1/fadeSpeed seconds, for example 0.5 s at fadeSpeed 2.
	/// </summary>
	public float fadeSpeed;
	/// <summary>
	/// Set by StartGame. While it is true, FixedUpdate lowers volumeValue and the Main Camera's
	/// AudioSource volume.
	/// </summary>
	public bool fadeOutFlag;
	public float volumeValue;
	

	void Start () {
		volumeValue = 1;
		fadeOutFlag = false;
		comicIndex = 1;
		// Only the first page is loaded here. Later pages are loaded in Update once the previous
		// page has faded out, and Resources.Load gives null if no sprite exists at the path.
		nextComicImageUI.sprite = Resources.Load ("comics/"+comicIndex+"_", typeof(Sprite)) as Sprite;
	}
	
	public void NextComic () {
		// At page 12 this call ends the comic instead of starting another fade.
		if (comicIndex == 12) {
			StartGame ();
		} else {
			// The caption step advances now, before the page changes. For example, from
			// comicIndexText 0 one call makes it 1, and step 1 has no caption group.
			comicIndexText++;
			fadeOut = true;
			// Blocks further clicks until Update has finished fading the new page in.
			nextButton.interactable = false;
		}
	}

	public void StartGame () {
		// Runs only when an object named Firebase exists. It sends the page reached as text such
		// as 12/12, and the seconds since the scene loaded truncated to an int (83.7 s sends 83),
		// through that object's FirebaseDataController.
		if(GameObject.Find("Firebase")){ GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendStringData("ComicScene", "Comic index", comicIndex.ToString()+"/"+"12"); GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendIntegerData("ComicScene", "Total time", (int)Time.timeSinceLevelLoad);}
     	Debug.Log("Start Game");
		// Starts the audio fade in FixedUpdate; nothing in this class clears the flag.
		fadeOutFlag = true;
		loadingPanel.SetActive (true);
	}

	void FixedUpdate(){
		if (fadeOutFlag) {
			Debug.Log(volumeValue);
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so both values drop
			// by about 1 per second.
			volumeValue -= Time.deltaTime;

			// Needs an object named Main Camera with an AudioSource in the scene; the lookup by
			// name runs on every fixed step.
			GameObject.Find("Main Camera").GetComponent<AudioSource>().volume -= Time.deltaTime;
		}
		// Captions update on every fixed step regardless of fadeOutFlag, so their fades advance
		// once per physics step rather than once per frame.
		CheckInnerTexts ();
	}

	/// <summary>
	/// Moves each child Image's alpha one step toward 1 or 0 and resets its RGB to white.
	/// </summary>
	void SetInnerImageColors(Transform currentPack,bool fadeIn) {
		for (int i = 0; i < currentPack.childCount; i++) {
			if (fadeIn) {
				currentPack.GetChild (i).GetComponent<Image> ().color = new Color (1, 1, 1, Mathf.MoveTowards (currentPack.GetChild (i).GetComponent<Image> ().color.a, 1, fadeSpeed * Time.deltaTime));
			} else {
				currentPack.GetChild (i).GetComponent<Image> ().color = new Color (1, 1, 1, Mathf.MoveTowards (currentPack.GetChild (i).GetComponent<Image> ().color.a, 0, fadeSpeed * Time.deltaTime));
			}
		}
	}
	/// <summary>
	/// Moves each child Text's alpha one fadeSpeed step toward 1 or 0 while keeping its RGB.
	/// Calling it on every step completes a fade in 1/fadeSpeed seconds, and each child must carry
	/// a Text.
	/// </summary>
	void SetInnerTextColors(Transform currentPack,bool fadeIn) {
		for (int i = 0; i < currentPack.childCount; i++) {
			if (fadeIn) {
				currentPack.GetChild (i).GetComponent<Text> ().color = new Color (currentPack.GetChild (i).GetComponent<Text> ().color.r, currentPack.GetChild (i).GetComponent<Text> ().color.g, currentPack.GetChild (i).GetComponent<Text> ().color.b, Mathf.MoveTowards (currentPack.GetChild (i).GetComponent<Text> ().color.a, 1, fadeSpeed * Time.deltaTime));
			} else {
				currentPack.GetChild (i).GetComponent<Text> ().color = new Color (currentPack.GetChild (i).GetComponent<Text> ().color.r, currentPack.GetChild (i).GetComponent<Text> ().color.g, currentPack.GetChild (i).GetComponent<Text> ().color.b, Mathf.MoveTowards (currentPack.GetChild (i).GetComponent<Text> ().color.a, 0, fadeSpeed * Time.deltaTime));
			}
		}
	}


	void CheckInnerTexts() {
		// While the page image fades out, all nine groups fade toward 0, so the outgoing captions
		// disappear with the old page.
		if (fadeOut) {
			// set child text of current text Pack (index 0) color to  -- 0 --
			SetInnerTextColors (textPack.GetChild (0), false);
			SetInnerTextColors (textPack.GetChild (1), false);
			SetInnerTextColors (textPack.GetChild (2), false);
			SetInnerTextColors (textPack.GetChild (3), false);
			SetInnerTextColors (textPack.GetChild (4), false);
			SetInnerTextColors (textPack.GetChild (5), false);
			SetInnerTextColors (textPack.GetChild (6), false);
			SetInnerTextColors (textPack.GetChild (7), false);
			SetInnerTextColors (textPack.GetChild (8), false);
		} else {
			// After the page fade ends, exactly one group fades in and the rest fade out. For
			// example, comicIndexText 6 shows group 3, and steps 1 to 3 show no group at all.
			switch (comicIndexText) {
			case 0:
				// set child text of current text Pack (index 0) color to  -- 1 --
				SetInnerTextColors (textPack.GetChild (0), true);
				

				SetInnerTextColors (textPack.GetChild (1), false);
				SetInnerTextColors (textPack.GetChild (2), false);
				SetInnerTextColors (textPack.GetChild (3), false);
				SetInnerTextColors (textPack.GetChild (4), false);
				SetInnerTextColors (textPack.GetChild (5), false);
				SetInnerTextColors (textPack.GetChild (6), false);
				SetInnerTextColors (textPack.GetChild (7), false);
				SetInnerTextColors (textPack.GetChild (8), false);
				break;
			case 4:
				// set child text of current text Pack (index 1) color to  -- 1 --
				SetInnerTextColors (textPack.GetChild (1), true);
				
				SetInnerTextColors (textPack.GetChild (0), false);
				SetInnerTextColors (textPack.GetChild (2), false);
				SetInnerTextColors (textPack.GetChild (3), false);
				SetInnerTextColors (textPack.GetChild (4), false);
				SetInnerTextColors (textPack.GetChild (5), false);
				SetInnerTextColors (textPack.GetChild (6), false);
				SetInnerTextColors (textPack.GetChild (7), false);
				SetInnerTextColors (textPack.GetChild (8), false);
				break;
			case 5:
				// set child text of current text Pack (index 2) color to  -- 1 --
				SetInnerTextColors (textPack.GetChild (2), true);
				
				SetInnerTextColors (textPack.GetChild (0), false);
				SetInnerTextColors (textPack.GetChild (1), false);
				SetInnerTextColors (textPack.GetChild (3), false);
				SetInnerTextColors (textPack.GetChild (4), false);
				SetInnerTextColors (textPack.GetChild (5), false);
				SetInnerTextColors (textPack.GetChild (6), false);
				SetInnerTextColors (textPack.GetChild (7), false);
				SetInnerTextColors (textPack.GetChild (8), false);
				break;
			case 6:
				// set child text of current text Pack (index 3) color to  -- 1 --
				SetInnerTextColors (textPack.GetChild (3), true);
				
				SetInnerTextColors (textPack.GetChild (0), false);
				SetInnerTextColors (textPack.GetChild (1), false);
				SetInnerTextColors (textPack.GetChild (2), false);
				SetInnerTextColors (textPack.GetChild (4), false);
				SetInnerTextColors (textPack.GetChild (5), false);
				SetInnerTextColors (textPack.GetChild (6), false);
				SetInnerTextColors (textPack.GetChild (7), false);
				SetInnerTextColors (textPack.GetChild (8), false);
				break;
			case 7:
				// set child text of current text Pack (index 4) color to  -- 1 --
				SetInnerTextColors (textPack.GetChild (4), true);
				
				SetInnerTextColors (textPack.GetChild (0), false);
				SetInnerTextColors (textPack.GetChild (1), false);
				SetInnerTextColors (textPack.GetChild (2), false);
				SetInnerTextColors (textPack.GetChild (3), false);
				SetInnerTextColors (textPack.GetChild (5), false);
				SetInnerTextColors (textPack.GetChild (6), false);
				SetInnerTextColors (textPack.GetChild (7), false);
				SetInnerTextColors (textPack.GetChild (8), false);
				break;
			case 8:
				// set child text of current text Pack (index 5) color to  -- 1 --
				SetInnerTextColors (textPack.GetChild (5), true);
				
				SetInnerTextColors (textPack.GetChild (0), false);
				SetInnerTextColors (textPack.GetChild (1), false);
				SetInnerTextColors (textPack.GetChild (2), false);
				SetInnerTextColors (textPack.GetChild (3), false);
				SetInnerTextColors (textPack.GetChild (4), false);
				SetInnerTextColors (textPack.GetChild (6), false);
				SetInnerTextColors (textPack.GetChild (7), false);
				SetInnerTextColors (textPack.GetChild (8), false);
				break;
			case 9:
				// set child text of current text Pack (index 6) color to  -- 1 --
				SetInnerTextColors (textPack.GetChild (6), true);
				
				SetInnerTextColors (textPack.GetChild (0), false);
				SetInnerTextColors (textPack.GetChild (1), false);
				SetInnerTextColors (textPack.GetChild (2), false);
				SetInnerTextColors (textPack.GetChild (3), false);
				SetInnerTextColors (textPack.GetChild (4), false);
				SetInnerTextColors (textPack.GetChild (5), false);
				SetInnerTextColors (textPack.GetChild (7), false);
				SetInnerTextColors (textPack.GetChild (8), false);
				break;
			case 10:
				// set child text of current text Pack (index 7) color to  -- 1 --
				SetInnerTextColors (textPack.GetChild (7), true);
				
				SetInnerTextColors (textPack.GetChild (0), false);
				SetInnerTextColors (textPack.GetChild (1), false);
				SetInnerTextColors (textPack.GetChild (2), false);
				SetInnerTextColors (textPack.GetChild (3), false);
				SetInnerTextColors (textPack.GetChild (4), false);
				SetInnerTextColors (textPack.GetChild (5), false);
				SetInnerTextColors (textPack.GetChild (6), false);
				SetInnerTextColors (textPack.GetChild (8), false);
				break;
			case 11:
				// set child text of current text Pack (index 8) color to  -- 1 --
				SetInnerTextColors (textPack.GetChild (8), true);
				
				SetInnerTextColors (textPack.GetChild (0), false);
				SetInnerTextColors (textPack.GetChild (1), false);
				SetInnerTextColors (textPack.GetChild (2), false);
				SetInnerTextColors (textPack.GetChild (3), false);
				SetInnerTextColors (textPack.GetChild (4), false);
				SetInnerTextColors (textPack.GetChild (5), false);
				SetInnerTextColors (textPack.GetChild (6), false);
				SetInnerTextColors (textPack.GetChild (7), false);
				break;
			// Covers steps that have no caption group, such as 1 to 3 and any value above 11.
			default:
				// set child text of current text Pack (index 0) color to  -- 0 --
				SetInnerTextColors (textPack.GetChild (0), false);
				SetInnerTextColors (textPack.GetChild (1), false);
				SetInnerTextColors (textPack.GetChild (2), false);
				SetInnerTextColors (textPack.GetChild (3), false);
				SetInnerTextColors (textPack.GetChild (4), false);
				SetInnerTextColors (textPack.GetChild (5), false);
				SetInnerTextColors (textPack.GetChild (6), false);
				SetInnerTextColors (textPack.GetChild (7), false);
				SetInnerTextColors (textPack.GetChild (8), false);
				break;
			}
		}
	}



	void Update () {
		if (fadeOut){
			// MoveTowards lands exactly on 0, so the equality check below is eventually reached.
			nextComicImageUI.color = new Color (1, 1, 1, Mathf.MoveTowards (nextComicImageUI.color.a, 0, fadeSpeed * Time.deltaTime));
		
			if(nextComicImageUI.color.a == 0){
				fadeOut = false;
				// The page number and sprite change only while the image is at alpha 0, so the
				// fade hides the swap.
				comicIndex++;
				Debug.Log(comicIndex);
				if(comicIndex == 12){
					// On the last page the skip button is hidden, and the next NextComic call goes
					// to StartGame.
					skipButton.gameObject.SetActive(false);
				}
				nextComicImageUI.sprite = Resources.Load ("comics/"+comicIndex+"_", typeof(Sprite)) as Sprite;

				// The fade-in starts from alpha 0 on the next frame.
				fadeIn = true;
			}
		}
		else if (fadeIn){
			nextComicImageUI.color = new Color (1, 1, 1, Mathf.MoveTowards (nextComicImageUI.color.a, 1, fadeSpeed * Time.deltaTime));
			// Only a fully opaque page re-enables the next button.
			if(nextComicImageUI.color.a == 1){
				fadeIn = false;
				nextButton.interactable = true;
			}
		}
	}
}
