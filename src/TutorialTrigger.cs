/*
 * While active, each frame checks a sphere of radius 2 for a collider named "Player". It then
 * starts tutorial step triggerIndex on that object's PlayerController and destroys this trigger,
 * so it fires once.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour
{
    public bool isActive;
    public int triggerIndex;
    void Start()
    {
        isActive = true;
    }
    void OnDrawGizmos(){
        // The gizmo radius matches the overlap radius used in Update.
        Gizmos.DrawWireSphere(transform.position,2f);
    }
    void Update()
    {
        if (isActive) {
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, 2f);
            for (int i = 0; i < hitColliders.Length; i++)
            {   
                if(hitColliders[i].name == "Player"){
                    isActive = false;
                    hitColliders[i].gameObject.GetComponent<PlayerController>().StartTutorial(triggerIndex);
                   
                    Destroy(gameObject);
                }
            }
        }
    }
}
