/*
 * When the player's collider enters this trigger while the player is playing, this reads the
 * player's current lane from PlayerController and either crashes the player or hands a turn to
 * PathManager. Lane 1 always crashes. Lane 2 turns right and lane 0 turns left, but only when the
 * matching turn point exists; otherwise the player crashes. A turn rotates and moves the
 * PathManager track to the split track's middle point. It then sets the turn direction and pivot,
 * and sets startTurning last. turnFlag blocks repeat entries; the crash branches clear it, so only
 * a started turn or a non-playing entry leaves the trigger spent.
 */
using UnityEngine;

public class TurningPathTriggerScript : MonoBehaviour
{
    public SplitTrackScript sts;
    public GameObject splitTrack, player;
    public PathManager pathManager;
    public Transform leftTurnPoint, rightTurnPoint;
    int positionIndex = 0;
    /// <summary>
    /// Set on the first qualifying entry. Only the crash branches reset it, so after a turn has
    /// begun, later entries into this trigger are ignored.
    /// </summary>
    public bool turnFlag;
    void Start()
    {

    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player"&&!turnFlag)
        {
            turnFlag = true;
            if (player.GetComponent<PlayerController>().isPlaying)
            {
                // Values 0, 1 and 2 pick the left-turn, crash and right-turn branches; any other
                // value falls through with no effect.
                positionIndex = player.GetComponent<PlayerController>().positionSelector;
                if (positionIndex == 1)
                {
                    turnFlag = false;
                    player.GetComponent<PlayerController>().wallCrashed = true;
                    // Picks the lane left open after the crash. With both turn points present, or
                    // only the right one missing, it is 0; with the left one missing, it is 2.
                    if (leftTurnPoint && rightTurnPoint)
                    {
                        player.GetComponent<PlayerController>().avaiableLaneIndex = 0;

                    }
                    else if (!leftTurnPoint)
                    {
                        player.GetComponent<PlayerController>().avaiableLaneIndex = 2;
                    }
                    else if (!rightTurnPoint)
                    {
                        player.GetComponent<PlayerController>().avaiableLaneIndex = 0;
                    }
                    player.GetComponent<PlayerController>().Crash();
                }
                else if (positionIndex == 2)
                {
                    if (rightTurnPoint == null)
                    {
                        player.GetComponent<PlayerController>().wallCrashed = true;
                        if (leftTurnPoint) {
                            player.GetComponent<PlayerController>().avaiableLaneIndex = 0;

                        }
                        player.GetComponent<PlayerController>().Crash();

                        turnFlag = false;
                    }
                    else
                    {
                        // Input is disabled, and rotation and Z position are frozen, before
                        // PathManager takes over the turn.
                        player.GetComponent<PlayerController>().disableInput = true;
                        positionIndex = player.GetComponent<PlayerController>().positionSelector;
                        player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
                        pathManager.track.transform.eulerAngles = new Vector3(0, 90, 0);
                        // Requires the trigger's grandparent to carry a SplitTrackScript whose
                        // rightMiddlePoint is assigned, or this throws.
                        pathManager.track.transform.position = gameObject.transform.parent.parent.GetComponent<SplitTrackScript>().rightMiddlePoint.position;
                        Debug.Log("sag eklendi");
                        // The right turn uses -Vector3.up and the left branch uses Vector3.up,
                        // giving opposite rotation directions about Y.
                        pathManager.turnVector = -Vector3.up;
                        pathManager.turnPoint = rightTurnPoint;
                        // The turn point is detached and its rotation is zeroed before the path is
                        // parented to it, so from here on the path follows the turn point's
                        // transform.
                        rightTurnPoint.transform.SetParent(null);
                        rightTurnPoint.transform.eulerAngles = new Vector3(0, 0, 0);
                        pathManager.currentTurningPath.transform.SetParent(rightTurnPoint);

                        pathManager.positionIndex = positionIndex;
                        // Set only after track, turnVector, turnPoint and positionIndex are in
                        // place, so PathManager sees a complete setup.
                        pathManager.startTurning = true;
                    }
                }
                else if (positionIndex == 0)
                {
                    if (leftTurnPoint == null)
                    {
                        player.GetComponent<PlayerController>().wallCrashed= true;
                        if (rightTurnPoint) {
                            player.GetComponent<PlayerController>().avaiableLaneIndex = 2;

                        }
                        player.GetComponent<PlayerController>().Crash();

                        turnFlag = false;
                    }
                    else
                    {
                        player.GetComponent<PlayerController>().disableInput = true;
                        positionIndex = player.GetComponent<PlayerController>().positionSelector;
                        player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
                        // This mirrors the right-turn branch, with 270 degrees, leftMiddlePoint,
                        // Vector3.up and leftTurnPoint.
                        pathManager.track.transform.eulerAngles = new Vector3(0, 270, 0);
                        pathManager.track.transform.position = gameObject.transform.parent.parent.GetComponent<SplitTrackScript>().leftMiddlePoint.position;
                        Debug.Log("sola eklendi");
                        pathManager.turnVector = Vector3.up;
                        pathManager.turnPoint = leftTurnPoint;
                        leftTurnPoint.transform.SetParent(null);
                        leftTurnPoint.transform.eulerAngles = new Vector3(0, 0, 0);
                        pathManager.currentTurningPath.transform.SetParent(leftTurnPoint);
                        pathManager.positionIndex = positionIndex;
                        pathManager.startTurning = true;
                    }
                }
             
            }
           
        }
    }

}
