/*
 * Scrolls creditText upward by speed units per second in its anchored position. Once
 * downPointInner rises above topPoint in world space, it jumps the text back to firstPosition, so
 * the credits loop.
 */
using UnityEngine;

public class CreditsController : MonoBehaviour {

	public Transform downPointInner;
	public Transform topPoint;

	public GameObject creditText;
	public Transform firstPosition;

	public float speed;

	// Use this for initialization
	void Start () {
		ResetPosition ();
	}

	public void DisableCreditsPanel(){
	}

	public void ResetPosition(){
		creditText.transform.position = firstPosition.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {

		Vector2 anchoredPosition = creditText.GetComponent<RectTransform>().anchoredPosition;
		
		creditText.GetComponent<RectTransform>().anchoredPosition = new Vector2 (anchoredPosition.x, anchoredPosition.y+ Time.deltaTime*speed);


		if (downPointInner.transform.position.y > topPoint.position.y) {

			ResetPosition();
		}
	}
}
