/*
 * Collectible letter. When an object with a PlayerController enters its trigger, it hides itself,
 * has LetterSystem colour the collected letter and advance the index, and clears inScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LetterScript : MonoBehaviour
{
   public GameObject letterEffect;

    public bool inScene;

    public LetterSystem letterSystemScript;

    public void StartAnimation()
    {
        letterEffect.transform.position = gameObject.transform.position;
        Debug.Log(gameObject.transform.position);
        letterEffect.transform.SetParent(gameObject.transform);
        // The effect is parented first, so moving the letter also carries the effect; the effect
        // then sits 0.5 units forward of the letter.
        gameObject.transform.localPosition = new Vector3(0f, 4f, -9f);
        letterEffect.transform.localPosition = new Vector3(0f, 0f, 0.5f);

    }

    //Writes char and sets char in word creation process on panel.
    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.GetComponent<PlayerController>())
        {
            gameObject.SetActive(false);
            // Must run before IncrementLetterIndex, because it colours up to letterIndex + 1.
            letterSystemScript.WriteCharToPanel();
            letterSystemScript.IncrementLetterIndex();
            inScene = false;
        }
    }
	
	
}
