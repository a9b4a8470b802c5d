/*
 * Only holds references set in the inspector: three middle points and a trigger script.
 */
using UnityEngine;

public class SplitTrackScript : MonoBehaviour
{
    public Transform backMiddlePoint;
    public Transform leftMiddlePoint;
    public Transform rightMiddlePoint;
    public TurningPathTriggerScript ss;
}
