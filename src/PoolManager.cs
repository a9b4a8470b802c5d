/*
 * Places pooled scene objects onto path spawn points. PullObject shows a random object from the
 * group for the path manager's currentPlace, PullLetter shows the next letter from the letter
 * system, and PullBoost shows a random boost when the boost manager allows it or the caller forces
 * it. Objects are moved and re-parented, never instantiated.
 */
using UnityEngine;

public class PoolManager : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by all instances; Start sets it back to 0.
	/// </summary>
	public static int createdObstacleCount;
	public GameObject E1;
	public GameObject E2;
	public GameObject E3;
	public GameObject E4;
	public GameObject Coins;
	public GameObject BlackBox;
	public GameObject SecretObjects;
	public GameObject Boosts;
	public PathManager pathManager;
	public LetterSystem letterSystem;
	public BoostManager boostManager;
	public GameObject[] alphabet;
	public bool spawnBoost=false;

	public void Start ()
	{
		createdObstacleCount = 0;
	}
	public void PullObject (GameObject parentObj, Transform placeHolder, GameObject mainPath)
	{
		GameObject objectList = parentObj.transform.GetChild (pathManager.currentPlace).gameObject;

	

		// An empty group spawns nothing.
		if (objectList.transform.childCount > 0) {
			int randomIndex = Random.Range (0, objectList.transform.childCount);
			GameObject obj = objectList.transform.GetChild (randomIndex).gameObject;
			obj.SetActive (true);
			obj.transform.position = placeHolder.transform.position;
			// The object becomes a child of mainPath's parent, so it moves with that parent.
			obj.transform.SetParent (mainPath.transform.parent);
			if (obj.GetComponent<BoxCollider>() != null) {
				obj.GetComponent<BoxCollider>().enabled=true;
			}
			// Random.Range(0, 101) yields 0 to 100, so this test always passes and the coins are
			// always shown.
			int randomCoin = Random.Range (0, 101);
			if (randomCoin <= 100) {
				if (obj.transform.childCount > 0) {
					obj.transform.GetChild (0).gameObject.SetActive (true);
					int length = obj.transform.GetChild (0).childCount;
					for (int i = 0; i < length; i++) {
						obj.transform.GetChild (0).GetChild (i).gameObject.SetActive (true);
						// Each child of child 0 needs a CoinScript, or this call throws.
						obj.transform.GetChild (0).GetChild (i).gameObject.GetComponent<CoinScript> ().ResetPosition ();

					}
				}
			}
		}
	}

	public void PullLetter(Transform pullPosition,GameObject mainPath){
		if (letterSystem.ShouldSpawnLetter()) {
			char spawnedLetter = letterSystem.ReturnCharFromWord ();
			
			// A returned '1' spawns nothing.
			if (spawnedLetter!='1') {
				// Subtracting 65 maps 'A' to 0, so alphabet must be ordered A to Z and the char
				// must be an uppercase letter.
				GameObject objectToSpawn = alphabet [spawnedLetter - 65];
				// inScene keeps a letter object from being placed again while it is already shown.
				if (objectToSpawn.GetComponent<LetterScript>().inScene==false) {
					objectToSpawn.GetComponent<LetterScript> ().inScene = true;
					objectToSpawn.SetActive (true);
					objectToSpawn.transform.position = pullPosition.position;
					objectToSpawn.transform.SetParent (pullPosition);
					objectToSpawn.GetComponent<LetterScript>().StartAnimation ();
				} 
			}
			
		}

	}
	
	public void PullBoost (Transform placeHolder, GameObject mainPath,bool isMust=false)
	{
		
		 // isMust skips the chance check.
		 if (boostManager.ShouldSpawnBoost () || isMust) {
			int randomChildIndex = UnityEngine.Random.Range (0, Boosts.transform.childCount);
			GameObject objectToSpawn = Boosts.transform.GetChild (randomChildIndex).gameObject;
			objectToSpawn.SetActive (true);
			objectToSpawn.transform.SetParent (placeHolder.transform.parent);
			objectToSpawn.transform.position = placeHolder.transform.position;
		} 
	}
	

}
