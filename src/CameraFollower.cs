/*
 * Each frame, places this object distance units along z from mainCamera, keeping its own x and y.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour
{
    public int distance;
    public Transform mainCamera;

void Start()
    {
    }

    void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, mainCamera.position.z + distance);
    }
}
