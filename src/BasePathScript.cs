/*
 * Holds marker transforms for the obstacle path start and the base path end.
 */
using UnityEngine;

public class BasePathScript : MonoBehaviour {
    public Transform obstaclePathStartPoint;
    public Transform basePathEndPoint;
}
