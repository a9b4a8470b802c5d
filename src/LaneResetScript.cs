/*
 * On player-tagged entry, resets the controller's lane range to 0 through 2, lifting any
 * LaneDisableScript limit.
 */
using UnityEngine;

public class LaneResetScript : MonoBehaviour
{
    public PlayerController playerScript;

    //Opens all lanes again
    private void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            playerScript.minPos = 0;
            playerScript.maxPos = 2;
        }
    }
}
