using UnityEngine;

public class CarMove : MonoBehaviour {

	public float carSpeed; // car speed
	public AudioClip sound; // audio clip for car
	
	
	private AudioSource lgAudio;	
	
	// Use this for initialization
	public void Awake () {
		// This only works if LocalGameObject has already set lgAudio, and OnEnable stays silent
		// otherwise.
		lgAudio = LocalGameObject.lgAudio;
	}
	
	// gu function - when gu is enabled the this function is called
	public void OnEnable () {
		if(sound && lgAudio) // checks sound and audio source available
			lgAudio.PlayOneShot(sound); // play sound
    }
	
	// Update is called once per frame
	public void Update () {
		// carSpeed scales the shared road speed, so 0.5 with roadSpeed 100 moves 50 units per
		// second.
		transform.Translate (Vector3.forward * Time.deltaTime * RunningRoad.roadSpeed * carSpeed); // translate itself - forward
	}
}
