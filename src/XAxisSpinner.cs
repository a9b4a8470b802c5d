using UnityEngine;

/// <summary>
/// Spins this object one full turn about x per loop, repeating forever.
/// </summary>
public class XAxisSpinner : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

      
            iTween.RotateBy(gameObject, iTween.Hash("x", 1f, "easetype", "linear", "looptype", iTween.LoopType.loop));
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
