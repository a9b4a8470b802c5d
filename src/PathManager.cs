/*
 * Builds the endless track from segment objects already in the scene. Each piece is picked at
 * random for the current place index, its inner layout and pickups are reset, and it is snapped to
 * the running endPoint, which then moves to that piece's end. Start lays out a first block of
 * straight segments plus a turning path, and AddNextPath later clears the track container and
 * builds the next block for the type chosen by DecidePathType. While startTurning is set, Update
 * rotates turnPoint to 90 or 270 degrees, then detaches the finished block and adds the next
 * turning path. After placeChangeThreshold turning paths, a transition path is placed and no more
 * turning paths are added until TransactionTrigger clears disableTurnPath.
 */
using UnityEngine;
using System.Collections.Generic;
public class PathManager : MonoBehaviour
{
	public PoolManager poolManager;
	public DifficultyManager difficultyManager;
	
	public GameObject normalPaths;
	public GameObject laneSwitchPaths;
	public GameObject turningPaths;
	/// <summary>
	/// Indexed by currentPlace, so it needs an entry for each index IncrementCurrentPlace can
	/// produce, 0 to 2.
	/// </summary>
	public List<GameObject> transactionPaths;


	/// <summary>
	/// Segment pattern for the next block, from 1 to 3; it stays -1 until the first DecidePathType
	/// in Start.
	/// </summary>
	public int pathType;
	public int prevPathType;
	public int prevPrevPathType;
	/// <summary>
	/// Selects which child of normalPaths, laneSwitchPaths, turningPaths and the pool groups to
	/// draw from.
	/// </summary>
	public int currentPlace;
	/// <summary>
	/// Number of turning paths AddTurningPath adds before the transition path appears; with 2, the
	/// second one triggers it.
	/// </summary>
	public int placeChangeThreshold=2;
	/// <summary>
	/// Attachment point for the next piece; UpdateEndPoint moves it to the end of each piece it
	/// places.
	/// </summary>
	public Transform endPoint;

	public GameObject currentTurningPath;
	public GameObject currentTransitionPath;
	/// <summary>
	/// Groups the current block's segments so they can be moved and detached together.
	/// </summary>
	public GameObject track;
	public GameObject player;

	public int placeChangeCount;

	[HideInInspector]
	public bool startTurning;
	[HideInInspector]
	public  Vector3 turnVector;
	[HideInInspector]
	public  Transform turnPoint;
	[HideInInspector]
	public  int positionIndex;
	public GameObject tutorialPart;
	public bool disableTurnPath = false;
	// Use this for initialization
	void Start ()
	{
		// GetInt returns 0 for a key that was never saved, so a fresh install shows the tutorial
		// piece, and that piece takes the first stretch of endPoint.
		if (PlayerPrefs.GetInt("TutorialIsActive")==0) {
			tutorialPart.SetActive(true);
			UpdateEndPoint(tutorialPart,endPoint);
		}else{
			tutorialPart.SetActive(false);
		}
		track = new GameObject ();
		pathType = -1;
		prevPathType = -1;
		prevPrevPathType = -1;
		startTurning = false;
		currentPlace = 0;
		placeChangeCount = 0;
		// Both history values are -1 here, so the first draw is never redrawn.
		DecidePathType ();
		if (pathType == 1) {
			GameObject obj;
			obj = RandomNormalPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomLaneSwitchPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomNormalPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);

		} else if (pathType == 2) {
			GameObject obj;
			obj = RandomNormalPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomLaneSwitchPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomLaneSwitchPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);

		} else if (pathType == 3) {
			GameObject obj;
			obj = RandomNormalPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomLaneSwitchPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomLaneSwitchPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomNormalPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomLaneSwitchPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);

		}
		// The turning path goes after the block and stays at the root, so later blocks can hang
		// under it.
		currentTurningPath = RandomTurningPath ();
		UpdateEndPoint (currentTurningPath,endPoint);
		currentTurningPath.transform.SetParent(null);

	}

	public void DecidePathType ()
	{
		// The history is shifted before drawing. Random.Range(1, 4) on ints gives 1 to 3, and the
		// loop rejects only the type from two calls ago, so repeating the previous type is
		// allowed. For example, a history of 1 then 2 leaves 2 or 3 as the next type.
		prevPrevPathType = prevPathType;
		prevPathType = pathType;
		pathType = Random.Range (1, 4);
		while (pathType == prevPrevPathType) {
			pathType = Random.Range (1, 4);
		}

	}

	public void UpdateEndPoint (GameObject obj, Transform endPoint)
	{ 
		// Order matters: obj is moved first and its basePathEndPoint is read afterwards, so the
		// next piece starts where this one now ends.
		obj.transform.position = endPoint.position;
		endPoint.position = obj.GetComponent<BasePathScript> ().basePathEndPoint.position;


	}

	public GameObject RandomFromList (List<GameObject> list)
	{
		// The picked element is removed, so repeated calls draw without repeats. On an empty list,
		// Random.Range(0, 0) returns 0 and the indexer throws.
		int randomIndex = Random.Range (0, list.Count);
		GameObject obj = list [randomIndex];
		list.RemoveAt (randomIndex);
		return obj;
	}

	public void ActivateTransitionPathItems (Transform currentSet)
	{
		
		// Child 2 of the active set holds the boost spawners. One of the first three is given true
		// for SpawnBoost, so this set gets a boost on each reset; the set needs at least three
		// such children.
		Transform boostParents = currentSet.GetChild (2);
		int randomIndex = UnityEngine.Random.Range (0, 3);

		UnityEngine.Debug.Log ("Pool boost index: " + randomIndex);
		boostParents.GetChild (randomIndex).gameObject.name = "DEBUG";
		boostParents.GetChild (randomIndex).GetComponent<Spawner> ().SpawnBoost (true);
	   
	}

	public void ResetInnerObjects (Transform currentPath, bool withBoost = false)
	{
		
		// Child 0 of a path holds its alternative layouts. All of them are hidden and one random
		// layout is shown, so each reuse of a piece may look different.
		Transform innerPath = currentPath.GetChild (0);
		for (int i = 0; i < innerPath.childCount; i++) {
			innerPath.GetChild (i).gameObject.SetActive (false);
		}
		int randomIndex = Random.Range (0, innerPath.childCount);
		Transform currentSet = innerPath.GetChild (randomIndex);
		currentSet.gameObject.SetActive (true);

		// Coins sit in the children of the obstacle groups under the layout's child 0;
		// SetInitalPositions runs before ResetPosition on each coin.
		Transform obstacleHolder = currentSet.GetChild (0);
		for (int i = 0; i < obstacleHolder.childCount; i++) {
			Transform obj = obstacleHolder.GetChild (i);
			for (int j = 0; j < obj.childCount; j++) {
				if (obj.GetChild (j).GetComponent<CoinScript> ()) {
					obj.GetChild (j).GetComponent<CoinScript> ().SetInitalPositions ();
					obj.GetChild (j).GetComponent<CoinScript> ().ResetPosition ();
				}
			}
		}
		// Straight segments pass true. Turning paths pass false, and the transition path uses the
		// default false, so only straight segments get a random boost and letter here.
		if (withBoost) {
			Transform boostHolder = currentSet.GetChild (2);
			PullBoostsAndLetter (boostHolder.gameObject);
		}

		// Matched by exact object name; this piece gets the forced boost from
		// ActivateTransitionPathItems.
		if (currentPath.gameObject.name == "TransitionPath-1") {
			Debug.Log ("SET ---------->");
			ActivateTransitionPathItems (currentSet);
		}
	}

	public GameObject RandomNormalPath ()
	{
		// Picks among the children of this place's group. Pieces are existing scene objects that
		// are reset and moved, not new instances.
		int randomIndex = UnityEngine.Random.Range (0, normalPaths.transform.GetChild (currentPlace).childCount);
		GameObject newPath = normalPaths.transform.GetChild (currentPlace).GetChild (randomIndex).gameObject;
		ResetInnerObjects (newPath.transform, true);


		newPath.SetActive (true);
		return newPath;
	}

	public GameObject RandomLaneSwitchPath ()
	{

		int randomIndex = UnityEngine.Random.Range (0, laneSwitchPaths.transform.GetChild (currentPlace).childCount);
		GameObject newPath = laneSwitchPaths.transform.GetChild (currentPlace).GetChild (randomIndex).gameObject;
		ResetInnerObjects (newPath.transform, true);

		newPath.SetActive (true);
		return newPath;
	}

	public GameObject RandomTurningPath ()
	{
		int randomIndex = UnityEngine.Random.Range (0, turningPaths.transform.GetChild (currentPlace).childCount);
		GameObject newPath = turningPaths.transform.GetChild (currentPlace).GetChild (randomIndex).gameObject;
		ResetInnerObjects (newPath.transform, false);
		// Clears any 90 or 270 degree rotation left over from an earlier turn before the piece is
		// placed again.
		newPath.transform.eulerAngles = new Vector3 (0, 0, 0);

		newPath.SetActive (true);
		return newPath;
	}

	private void CreatePath ()
	{
		
		if (pathType == 1) {


			GameObject obj;
			obj = RandomNormalPath ();
			UpdateEndPoint (obj,endPoint);
			// The container is moved to the first segment before anything is parented, so its
			// origin sits at the start of the block.
			track.transform.position = obj.transform.position;
			obj.transform.SetParent (track.transform);
			obj = RandomLaneSwitchPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomNormalPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			// Hanging the block under the turning path lets it move and rotate with that path.
			track.gameObject.transform.SetParent (currentTurningPath.transform);
		} else if (pathType == 2) {
			GameObject obj;
			obj = RandomNormalPath ();
			UpdateEndPoint (obj,endPoint);
			track.transform.position = obj.transform.position;
			obj.transform.SetParent (track.transform);
			obj = RandomLaneSwitchPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomLaneSwitchPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			track.gameObject.transform.SetParent (currentTurningPath.transform);

		} else if (pathType == 3) {
			GameObject obj;
			obj = RandomNormalPath ();
			UpdateEndPoint (obj,endPoint);
			track.transform.position = obj.transform.position;
			obj.transform.SetParent (track.transform);
			obj = RandomLaneSwitchPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomLaneSwitchPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomNormalPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			obj = RandomLaneSwitchPath ();
			UpdateEndPoint (obj,endPoint);
			obj.transform.SetParent (track.transform);
			track.gameObject.transform.SetParent (currentTurningPath.transform);

		}
		currentTurningPath.transform.SetParent (track.transform);
		// Parenting endPoint to the track makes it follow the block, so later pieces still attach
		// at the block's end.
		endPoint.transform.SetParent (track.transform);
	}

	public void ClearTrack ()
	{



		// The count is taken once because each detach shrinks childCount, and index 0 is always
		// used because the remaining children shift down. For example, 3 children means three
		// passes, each detaching the child that is first at that moment. Pieces stay active and
		// are only unparented.
		int childCount = track.transform.childCount;

		for (int i = 0; i < childCount; i++) {
			track.transform.GetChild (0).SetParent (null);
		}
		

	}

	// Update is called once per frame
	void Update ()
	{
		if (startTurning) {
			// Turn speed in degrees per second grows with player speed: a velocity of 10 gives
			// 10*2+7 = 27, about 3.3 s for 90 degrees.
			float velocity = player.GetComponent<PlayerController> ().velocity;
			// Rotation advances only when positionIndex is 0 and turnVector is up; other
			// combinations leave it paused while startTurning stays set.
			if (positionIndex == 0 && turnVector == Vector3.up) {
				turnPoint.Rotate (new Vector3 (0, Time.deltaTime * (velocity * 2 + 7), 0));
				// A frame's step can overshoot 90, so both transforms are snapped to exactly 90.
				if (turnPoint.transform.rotation.eulerAngles.y >= 90) {
					startTurning = false;
					turnPoint.transform.eulerAngles = new Vector3 (0, 90, 0);
					currentTurningPath.transform.eulerAngles = new Vector3 (0, 90, 0);
		
					// Order of re-parenting: the turning path becomes a root, turnPoint moves
					// under it, and the finished block is detached before ClearTrack empties it.
					currentTurningPath.gameObject.transform.SetParent (null);
					turnPoint.gameObject.transform.SetParent (currentTurningPath.transform);
					track.transform.SetParent (null);

					ClearTrack ();
						
					currentTurningPath.GetComponent<SplitTrackScript> ().ss.turnFlag = false;
					// AddTurningPath increments placeChangeCount, so the threshold test below sees
					// the count that already includes this turn.
					if (!disableTurnPath) {
						AddTurningPath ();
					}

					player.GetComponent<PlayerController> ().disableInput = false;
					player.GetComponent<PlayerController>().displacement = 0;
					if (placeChangeCount == placeChangeThreshold) {
						player.GetComponent<PlayerController>().displacementFlag = false;
					}else{
						player.GetComponent<PlayerController>().displacementFlag = true;
					}	
					// Clears only the Z position freeze bit and keeps any other constraints.
					player.GetComponent<Rigidbody> ().constraints &= ~RigidbodyConstraints.FreezePositionZ;
					
				}

			} else if (positionIndex == 2 && turnVector == -Vector3.up) {
				// During negative rotation, eulerAngles.y wraps from 0 to just under 360, so the y
				// <= 270 test stops after 90 degrees in this direction.
				turnPoint.Rotate (new Vector3 (0, Time.deltaTime * -(velocity * 2 + 7), 0));
				if (turnPoint.transform.rotation.eulerAngles.y <= 270) {
					startTurning = false;
					turnPoint.transform.eulerAngles = new Vector3 (0, 270, 0);
					currentTurningPath.transform.eulerAngles = new Vector3 (0, 270, 0);

					currentTurningPath.gameObject.transform.SetParent (null);
					turnPoint.gameObject.transform.SetParent (currentTurningPath.transform);
					track.transform.SetParent (null);

					ClearTrack ();
					currentTurningPath.GetComponent<SplitTrackScript> ().ss.turnFlag = false;	
					if (!disableTurnPath) {
						AddTurningPath ();
					}

					player.GetComponent<PlayerController> ().disableInput = false;
					player.GetComponent<PlayerController>().displacement = 0;
					if (placeChangeCount == placeChangeThreshold) {
						player.GetComponent<PlayerController>().displacementFlag = false;
					}else{
						player.GetComponent<PlayerController>().displacementFlag = true;
					}		
					player.GetComponent<Rigidbody> ().constraints &= ~RigidbodyConstraints.FreezePositionZ;
					
				}
			}

		}	
	}

	private void ResetTransitionPathObstacles (Transform currentPath)
	{
		// Only the named transition piece respawns obstacles from the ObstacleManagers under child
		// 3. For any path, the coin groups under child 2 are then reactivated.
		if (currentPath.gameObject.name == "TransitionPath-1") {
			Transform innerPath = currentPath.GetChild (3);
			for (int i = 0; i < innerPath.childCount; i++) {
				innerPath.GetChild (i).GetComponent<ObstacleManager> ().SpawnObjects ();
			}
		}
		Transform coinGroups = currentPath.GetChild (2);
		UnityEngine.Debug.Log ("Current Path: " + currentPath.gameObject.name);
		for (int i = 0; i < coinGroups.childCount; i++) {
			UnityEngine.Debug.Log ("Inner Path: " + coinGroups.GetChild (i).name);
			// Coins are the children of each group's child 0; each is shown again and, if it has a
			// CoinScript, reset.
			for (int j = 0; j < coinGroups.GetChild (i).GetChild (0).childCount; j++) {
				coinGroups.GetChild (i).GetChild (0).GetChild (j).gameObject.SetActive (true);
				if (coinGroups.GetChild (i).GetChild (0).GetChild (j).GetComponent<CoinScript> ()) {
					coinGroups.GetChild (i).GetChild (0).GetChild (j).GetComponent<CoinScript> ().ResetPosition ();
				}
			}
		}
	}

	private void AddTurningPath ()
	{
		// The new turning path takes the current endPoint and stays at the root.
		currentTurningPath = RandomTurningPath ();

		UpdateEndPoint (currentTurningPath,endPoint);
		currentTurningPath.transform.SetParent (null);
		placeChangeCount++;
		// With placeChangeThreshold 2, the second call since the last reset lands here. Turning
		// paths stop, and this place's transition path is hung, through track, under the new
		// turning path. TransactionTrigger later resets the count.
		if (placeChangeCount == placeChangeThreshold) {
			disableTurnPath = true;
			player.GetComponent<PlayerController>().displacementFlag = false;
			currentTransitionPath = transactionPaths [currentPlace];
			currentTransitionPath.transform.eulerAngles = new Vector3 (0, 0, 0);
			currentTransitionPath.SetActive (true);
			ResetInnerObjects (currentTransitionPath.transform);

			track.transform.position = currentTransitionPath.transform.position;
			currentTransitionPath.transform.SetParent (track.transform);
			track.transform.SetParent (currentTurningPath.transform);
			currentTransitionPath.GetComponent<SplitTrackScript> ().ss.turnFlag = false;

			// The cap rises by 1.5 while it is at most 40, so it tops out at 41.5: for example, 37
			// goes to 38.5, then 40, then 41.5, and then stays.
			if (player.GetComponent<PlayerController> ().velocityMax <= 40) {
				player.GetComponent<PlayerController> ().velocityMax += 1.5f;
				Debug.Log (player.GetComponent<PlayerController> ().velocityMax);
			}
		}

	}

	public void AddNextPath ()
	{
		// Clearing first leaves the container holding only the new block.
		ClearTrack (); //Removes the previous track
		DecidePathType ();
		CreatePath ();

	}

	public void IncrementCurrentPlace ()
	{
		// Cycles 0, 1, 2, 0.
		currentPlace++;
		if (currentPlace == 3) {
			currentPlace = 0;
		}
	}

	private void PullObstacles (GameObject normalPath)
	{
		// Sets the pool's spawnBoost flag, then asks each ObstacleManager under child 0 to spawn;
		// children without one are only logged.
		poolManager.spawnBoost=true;
		for (int i = 0; i < normalPath.transform.GetChild (0).childCount; i++) {
			if (normalPath.transform.GetChild (0).GetChild (i).GetComponent<ObstacleManager> ()) {
				normalPath.transform.GetChild (0).GetChild (i).GetComponent<ObstacleManager> ().SpawnObjects ();
			} else {
				UnityEngine.Debug.Log (2);
			}
		}
	}

	private void PullSingleObstacle (GameObject normalPath)
	{
		// Every child of child 2 must carry a Spawner, or GetComponent returns null and the call
		// throws.
		for (int i = 0; i < normalPath.transform.GetChild (2).childCount; i++) {
			normalPath.transform.GetChild (2).GetChild (i).GetComponent<Spawner> ().SpawnObject ();
		}

	}

	private void PullBoostsAndLetter (GameObject currentSet)
	{
		// Nothing spawns when the holder has no children; the boost index is drawn over all of
		// them.
		int boostLength = currentSet.transform.childCount;
		if (boostLength > 0) {
			int randomIndex = Random.Range (0, boostLength);
			currentSet.transform.GetChild (randomIndex).GetComponent<Spawner> ().SpawnBoost ();
			// Redraws until the letter goes on a different spawner than the boost; a single spawner
			// gets both.
			int letterIndex = Random.Range (0, boostLength);
			while (randomIndex == letterIndex && boostLength > 1) {
				letterIndex = Random.Range (0, boostLength);
			}
			currentSet.transform.GetChild (letterIndex).GetComponent<Spawner> ().SpawnLetter ();
		}
	}
}
