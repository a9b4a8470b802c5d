/*
 * Singleton keeps a static instance. When persistent, the first instance is kept and later copies
 * are destroyed; otherwise each Awake replaces it. SoundAndMusic adds no behaviour of its own.
 */
using UnityEngine;

public class Singleton<Instance> : MonoBehaviour where Instance:  Singleton<Instance>{
	
	public static Instance instance;
	public bool isPersistant=false;
	public virtual void Awake(){
		if (isPersistant) {
			if (!instance) {
				instance=(Instance)this;
			}else{
				DestroyObject(gameObject);
			}
			DontDestroyOnLoad(gameObject);
		}
		else {
			instance=(Instance)this;
		}
		
	}
}

public class SoundAndMusic : Singleton<SoundAndMusic>{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
