/*
 * Animates a material's texture offset: sea mode eases the offset toward target and back to zero
 * in turn, while river mode scrolls y linearly at target.y per second.
 */
using UnityEngine;

public class RiverOffset : MonoBehaviour
{
    public bool isSea;
    private float timeLeft = 0;
    public Vector2 target;
    private bool pingPong = false;
void Start()
    {
        timeLeft = Time.time;
    }

    void Update()
    {
        if (isSea)
        {
            if (!pingPong)
            {
                // Each frame closes deltaTime/5 of the gap (about 0.33% at 60 fps), and the
                // direction switches once y is within 0.05, ignoring x.
                GetComponent<Renderer>().material.mainTextureOffset = Vector2.Lerp(GetComponent<Renderer>().material.mainTextureOffset, target, Time.deltaTime / 5);
                if (System.Math.Abs(GetComponent<Renderer>().material.mainTextureOffset.y - target.y) < 0.05f)
                {
                    pingPong = true;
                }
            }
            else
            {
                GetComponent<Renderer>().material.mainTextureOffset = Vector2.Lerp(GetComponent<Renderer>().material.mainTextureOffset, Vector2.zero, Time.deltaTime / 5);
                if (System.Math.Abs(GetComponent<Renderer>().material.mainTextureOffset.y) < 0.05f)
                {
                    pingPong = false;
                }
            }
        }
        else
        {
            GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, Time.time * target.y);
        }
    }
}
