/*
 * When the player enters this trigger, flying ends, the transition path becomes the current
 * turning path and the place index advances. The turn counter, the player's displacement and the
 * turn-path flag are reset so a new cycle begins.
 */
using UnityEngine;

public class TransactionTrigger : MonoBehaviour
{
	public GameControllerScript gameController;
	public GameObject player;
	public PathManager pathManager;
	void OnTriggerEnter (Collider coll)
	{
		if (coll.gameObject.tag == "Player") {
			if (this.gameController.playerControllerScript.playerFlying) {
				this.gameController.playerControllerScript.ActivateFlyMode (false);
			}
			pathManager.currentTurningPath=pathManager.currentTransitionPath;
			pathManager.IncrementCurrentPlace ();
			pathManager.placeChangeCount = 0;
			player.GetComponent<PlayerController>().displacement=player.GetComponent<PlayerController>().displacementThreshold-1;
			player.GetComponent<PlayerController>().displacementFlag=true;
			pathManager.disableTurnPath=false;
		}
	}
}
