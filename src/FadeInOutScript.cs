/*
 * Fades a SpriteRenderer's alpha toward the value given to StartFade, resetting its RGB to white,
 * and disables itself on arrival.
 */
using UnityEngine;

public class FadeInOutScript : MonoBehaviour {

	bool startFading;
	float fadeValue;
	float fadeSpeed;
	
	void Update () {
		if (startFading) {
			
			
			GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.MoveTowards(GetComponent<SpriteRenderer>().color.a,fadeValue,fadeSpeed*Time.deltaTime));
			
			if (GetComponent<SpriteRenderer>().color.a == fadeValue){
				startFading = false;
				GetComponent<FadeInOutScript>().enabled = false;
			}
		} 
		
	}
	
	/// <summary>
	/// Speed is alpha per second, so a speed of 0.5 takes 2 s to go from 1 to 0.
	/// </summary>
	public void StartFade(float value,float speed){
		fadeValue = value;
		fadeSpeed = speed;
		startFading  = true;
	}
}
