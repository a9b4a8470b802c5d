/*
 * Plays a clip from sounds on this object's AudioSource, but only while the linked SoundManager
 * reports sound as active.
 */
using UnityEngine;

public class OtherSounds : MonoBehaviour {
	public SoundManager soundManager;
	public AudioClip[] sounds;
	// Use this for initialization
	void Start () {
	
	}
	public void PlaySound(int soundId){
		if (soundManager.isSoundActive==true) {
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().clip=sounds[soundId];
			GetComponent<AudioSource>().Play();
		}
	}

}
