using UnityEngine;

public class SoundScript : MonoBehaviour {
	
	private Transform root; // stores root transform
	public AudioClip sound; // sound to be played
	
	// Use this for initialization		
	public void Awake() {
		// assigns root variable with root transform
		root = transform.root;
	}
	
	// gu function - when gu is enabled the this function is called
	public void OnEnable () {
		// checks if sound is avaiable in root transform and mute variable is false
		if(!Sound.mute && root.audio){
			// These three screens take over the root source and loop their clip as music, while
			// every other object adds a one-shot on top of whatever is playing.
			if(transform.name == "LevelCompletion" || transform.name == "GameOver" || transform.name == "PauseMenu")
			{
				root.audio.clip = sound;
				root.audio.Play();
				root.audio.loop = true;
			}
			else
			root.audio.PlayOneShot(sound);
		}
    }
	
	public void OnDisable () {
		if(root.audio && root.audio.isPlaying)
			if(transform.name == "LevelCompletion" || transform.name == "GameOver" || transform.name == "PauseMenu")
				root.audio.Stop();			
	}		
}
