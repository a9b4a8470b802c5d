using UnityEngine;

/// <summary>
/// Holds the off-screen and on-screen marker objects that a UI element slides between.
/// </summary>
public class UIPositionsScript : MonoBehaviour
{
    public GameObject startPosition;
    public GameObject finalPosition;
    // Use this for initialization
    void Awake()
    {

    }
}
