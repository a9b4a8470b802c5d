/*
 * Shows a 3-2-1-0 countdown in counterText after StartAnimation. Each number pops in at 2.5 times
 * its scale in full white, then shrinks toward 0.2 and fades on every frame. About 4.2 seconds
 * after the start, the countdown resets and the text is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueLevelController : MonoBehaviour {
	public Text counterText;
	public float counter;
	public bool counterFlag;
	public int counterIndex;
	void Start () {
		// Starting at 3.2 gives a 0.2 s delay before 3 appears. 2, 1 and 0 then follow at
		// one-second steps.
		counter = 3.2f;
		counterIndex = 3;
		counterFlag = false;
	}

	public void StartAnimation(){
		counterFlag = true;
	}
	public void ResetAnimation(){
		counter = 3.2f;
		counterIndex = 3;
		counterFlag = false;
	}

	// Update is called once per frame
	void Update () {
		if (counterFlag) {

			counterText.gameObject.SetActive (true);
			counter -= Time.deltaTime;

			// counterIndex lets each threshold fire only once, and the else-if chain advances at
			// most one step per frame.
			if (counter < 3f && counterIndex == 3) {
				counterIndex = 2;
				SetPoint(3);
			}
			else if (counter < 2f && counterIndex == 2) {
				counterIndex = 1;
				SetPoint(2);
			}
			else if (counter < 1f && counterIndex == 1){
				counterIndex = 0;
				SetPoint(1);
			}
			else if (counter < 0f && counterIndex == 0){
				counterIndex = -1;
				SetPoint(0);
			}
			else if (counter < -1f && counterIndex == -1){
				counterFlag = false;
				ResetAnimation();
			}

			counterText.transform.localScale = Vector3.Lerp (counterText.transform.localScale, Vector3.one*0.2f, Time.deltaTime);
			counterText.color = Color.Lerp (counterText.color, new Color(1,1,1,0), Time.deltaTime);
		} else {
			counterText.gameObject.SetActive (false);
		}
	}

	void SetPoint(int index){
		counterText.text = index.ToString();
		counterText.transform.localScale = Vector3.one*2.5f;
		counterText.color = new Color(1,1,1,1);
	}
}
