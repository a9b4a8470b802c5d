using UnityEngine;

/// <summary>
/// Shows Image3, Image2, Image1 and then ImageGO in turn, timeCap seconds apart, and then resumes
/// the level.
/// </summary>
public class CountDownScript : MonoBehaviour {

	public GameControllerScript gameController;

	int index;

	float timer;
	public float timeCap;

	public bool startCountdown;

	public GameObject Image1; 
	public GameObject Image2; 
	public GameObject Image3; 
	public GameObject ImageGO; 


	// Update is called once per frame
	void Update () {

			if (startCountdown) {

				timer += Time.deltaTime;

				// With index 0 the first image shows on the first frame; step n needs timer >=
				// timeCap*(n-1), so the resume comes at 4*timeCap.
				if(timer >= timeCap*index){
					index++;

					if(index == 1){
						Image3.SetActive(true);
					}
					else if(index == 2){
						Image3.SetActive(false);
						Image2.SetActive(true);
					}
					else if(index == 3){
						Image2.SetActive(false);
						Image1.SetActive(true);
					}
					else if(index == 4){
						Image1.SetActive(false);
						ImageGO.SetActive(true);
					}
					else if(index == 5){
						startCountdown = false;

						ImageGO.SetActive(false);
						timer = 0;

						// Back to the first image, so the next StartCountdown counts down again.
						index = 0;

						// The script disables itself after resuming; StartCountdown enables it again.
						gameObject.GetComponent<CountDownScript>().enabled = false;

						gameController.ContinueLevel();
					}

				}

			}

	}

	public void StartCountdown(){
		enabled = true;
		startCountdown = true;
	}

}
