/*
 * Fades the alpha of a Text, Image or SpriteRenderer toward a target with MoveTowards, and
 * disables itself on arrival. Unless isBlackBox is set, Awake makes the graphic transparent and
 * Start fades it to 1 over one second; a black box waits for StartFade. A clickable text ignores
 * raycasts during the fade, then becomes clickable and gets a looping iTween scale pulse to twice
 * its size.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInOut : MonoBehaviour {
	
	bool startFading;
	float fadeValue;
	float fadeSpeed;
	public bool isText,isClickableObject,isBlackBox;
	// Use this for initialization
	void Awake () {
		if(!isBlackBox){
			if(isText){
				GetComponent<Text>().color = new Color(GetComponent<Text>().color.r,GetComponent<Text>().color.g,GetComponent<Text>().color.b,0);
			}
			else{
				GetComponent<Image>().color = new Color(1,1,1,0);
			}
		}
	}

	// Use this for initialization
	void Start () {

		if (!isBlackBox) {
			if (isClickableObject && isText) {
					// Blocks clicks until the text is fully visible.
					GetComponent<Text> ().raycastTarget = false;
			}
			startFading = true;
			StartFade (1, 1);
		}
	}

	// Update is called once per frame
	void Update () {
		if (startFading) {
			if (isText){

				GetComponent<Text>().color = new Color(GetComponent<Text>().color.r,GetComponent<Text>().color.g,GetComponent<Text>().color.b,Mathf.MoveTowards(GetComponent<Text>().color.a,fadeValue,fadeSpeed*Time.deltaTime));

				if (GetComponent<Text>().color.a == fadeValue){
					startFading = false;
					// Disabling the component stops Update, so it must be enabled again before
					// another fade can run.
					GetComponent<FadeInOut>().enabled = false;
					if(isClickableObject){
						GetComponent<Text>().raycastTarget = true;

						iTween.ScaleTo(gameObject, iTween.Hash("scale",Vector3.one*2, "speed",1f, "easetype",iTween.EaseType.linear, "looptype",iTween.LoopType.pingPong));


					}
				}
			}  
			else if(isBlackBox){
				GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, Mathf.MoveTowards (GetComponent<SpriteRenderer> ().color.a, fadeValue, fadeSpeed * Time.deltaTime));
				
				if (GetComponent<SpriteRenderer> ().color.a == fadeValue) {
					startFading = false;
					GetComponent<FadeInOut> ().enabled = false;
				}
			}
			else{
				GetComponent<Image> ().color = new Color (1, 1, 1, Mathf.MoveTowards (GetComponent<Image> ().color.a, fadeValue, fadeSpeed * Time.deltaTime));
				
				if (GetComponent<Image> ().color.a == fadeValue) {
					startFading = false;
					GetComponent<FadeInOut> ().enabled = false;
				}
			}
		} 
		
	}
	
	/// <summary>
	/// Speed is alpha per second, so StartFade(0, 2) from alpha 1 takes 0.5 s.
	/// </summary>
	public void StartFade(float value,float speed){
		fadeValue = value;
		fadeSpeed = speed;
		startFading  = true;
	}
}
