/*
 * Steers the player's lane target when this trigger touches lane-limiting or turn-point colliders,
 * writing positionSelector and then resolving targetPos from positionsArray so the two stay in
 * step.
 */
using UnityEngine;

public class AutoDirectionHeadstartTrigger : MonoBehaviour {
    public PlayerController playerScript;

    private void OnTriggerEnter(Collider coll)
    {
        // A lane limiter forces the player straight to its maxPos index, which must be a valid
        // index into positionsArray.
        if (coll.gameObject.GetComponent<LaneDisableScript>())
        {
            playerScript.positionSelector = coll.gameObject.GetComponent<LaneDisableScript>().maxPos;
            playerScript.targetPos = playerScript.positionsArray[playerScript.positionSelector].transform;
        }
        else if (coll.gameObject.GetComponent<TurningPathTriggerScript>())
        {
            TurningPathTriggerScript turningTrigger = coll.gameObject.GetComponent<TurningPathTriggerScript>();

            // With both turn points, only a player in the middle lane (1) is moved, to lane 0;
            // lanes 0 and 2 are left alone.
            if (turningTrigger.leftTurnPoint && turningTrigger.rightTurnPoint)
            {
                if (playerScript.positionSelector == 1)
                {
                    playerScript.positionSelector = 0;
                    playerScript.targetPos = playerScript.positionsArray[playerScript.positionSelector].transform;
                }
            }
            else if (turningTrigger.leftTurnPoint)
            {
                playerScript.positionSelector = 0;
                playerScript.targetPos = playerScript.positionsArray[playerScript.positionSelector].transform;
            }
            else if (turningTrigger.rightTurnPoint)
            {
                playerScript.positionSelector = 2;
                playerScript.targetPos = playerScript.positionsArray[playerScript.positionSelector].transform;
            }
        }
    }
}
