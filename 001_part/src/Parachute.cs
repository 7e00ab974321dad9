using UnityEngine;

public class Parachute : MonoBehaviour {	
	
	private Vector3 pos; // position of parachute
	private int height; // height will be 1/2 position.y
	private int counter; // counter to count the function looping
	
	// Use this for initialization
	public void Awake() {		
		pos = transform.position; // get current position from transform		
		// Truncated half of the spawn height, so y 124 gives 62.
		height = (int) (pos.y / 2); // height get the half of y position
	}	
	
	// Update is called once per frame
	public void Update () {
		transform.Translate (-Vector3.up * Time.deltaTime * 5); // parachute will come down from origin
		transform.Translate (Vector3.forward * Time.deltaTime * 20); // and will come closer	
		
		// check the position and run the function for once
		if(transform.position.y <= height && counter == 0) {
			SpawnParachute.spawn = true;
			counter ++;
		}			
		
		// check the position of the parachute
		if(transform.position.y <= -10 || transform.position.z >= 310) {
			// parachute will be destroyed if reached at certain position
			Destroy(gameObject);
			
			// run the function if not runned already
			if(counter == 0) {
				SpawnParachute.spawn = true;
				counter ++;
			}
		}
	}
}
