using UnityEngine;

public class NoMoneyBox : MonoBehaviour {
	
	private Transform root;
	public AudioClip sound1; // first sound
	public AudioClip sound2; // second sound
	
	private GameObject thisBox;
	
	// Use this for initialization
	public void Awake () {
		root = transform.root; // assigns root transform
		thisBox = gameObject;
	}	
	
	// gu function - when gu is enabled the this function is called
	public void OnEnable () {		
		// sound1 plays on each enable, and the root object needs an AudioSource for both sounds.
		if(!Sound.mute)	// checks if sound mute variable is false		
			root.audio.PlayOneShot(sound1); // playes the sound	
    }
	
	// on mouse down function - this function is called when mouse is pressed
	public void OnMouseDown () {
		if(!Sound.mute) // checks if sound mute variable is false		
			root.audio.PlayOneShot(sound2); // playes the sound
		
		// The box only hides, so enabling it again plays sound1 once more.
		thisBox.SetActive(false); // box will be set inactive
	}		
}
