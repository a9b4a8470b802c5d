/*
 * Unity component whose Start and Update bodies are both empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAnimation : MonoBehaviour {

	void Start ()
    {
    }
	
	void Update ()
    {
	}
}
