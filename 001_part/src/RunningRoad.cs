using UnityEngine;

public class RunningRoad : MonoBehaviour {
	
	public int value;
	[System.NonSerialized]
	public static bool spawn; // access from another script
	[System.NonSerialized]
	public static float roadSpeed = 100; // Accessable variable for SpawnRoad
	
	
	
	// Update is called once per frame
	public void Update () {
		transform.Translate (Vector3.forward * Time.deltaTime * roadSpeed); // apply force to move self
		
		// checks position and if it goes beyond certain pos then spawn new obj
		if(transform.position.z >= 50 && value == 0 && transform) {
			SpawnRoad.location = (int)transform.position.z;
			spawn = true;
			value ++;
		}
		
		// destroy itself
		if(transform.position.z >= 950)
			Destroy(gameObject);
	}
}
