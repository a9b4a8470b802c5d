/*
 * Component with an empty Start, so as shown it adds no behaviour.
 */
using UnityEngine;

public class NotificationService : MonoBehaviour
{
    void Start()
    {
        
    }
}
