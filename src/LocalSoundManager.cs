using UnityEngine;

public class LocalSoundManager : MonoBehaviour {
	public SoundManager soundManager;
	/// <summary>
	/// Plays this object's own clip when fly mode starts, only while the SoundManager effect toggle
	/// is on; stops it when fly mode ends.
	/// </summary>
	public void SetFlySound(bool isFlying){
		if (isFlying) {
			if (soundManager.isSoundActive==true) {
				GetComponent<AudioSource>().Play();
			}
		} else {
			GetComponent<AudioSource>().Stop();
		}
	}

}
