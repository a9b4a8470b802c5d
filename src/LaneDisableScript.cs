/*
 * Enforces a lane limit when the player enters this trigger: a player in any lane other than
 * minPos or maxPos crashes into the wall, and otherwise the controller's lane range becomes minPos
 * to maxPos.
 */
using UnityEngine;

public class LaneDisableScript : MonoBehaviour
{
    public int minPos;
    public int maxPos;

    public PlayerController playerScript;

    //Crashes the player if he is outside the open lanes, otherwise limits his lanes.
    private void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // Only the two end lanes pass. With minPos 0 and maxPos 2, a player in lane 1 crashes
            // after avaiableLaneIndex is set to minPos.
            if (playerScript.positionSelector != minPos && playerScript.positionSelector != maxPos)
            {
                Debug.Log(playerScript.positionSelector);
                playerScript.wallCrashed = true;
                playerScript.avaiableLaneIndex = minPos;
                playerScript.Crash();
            }
            else
            {
                playerScript.minPos = minPos;
                playerScript.maxPos = maxPos;
            }
        }
    }
}
