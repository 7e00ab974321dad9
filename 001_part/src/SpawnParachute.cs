using UnityEngine;

public class SpawnParachute : MonoBehaviour {
	
	public Transform parachutePrefab; // assign pareachute
	private Vector3 pos; // create position vector
	private Quaternion rot; // rotation variable
	private int counter; // store count
	private float offset;
	private float mul;
	[System.NonSerialized]
	public static bool spawn = true; // to access from parachute script
	
	// Update is called once per frame
	public void Update () {
		// check if boolean is true
		if(spawn) {
			Positioning(); // give positions
			Instantiate(parachutePrefab, pos, rot); // spawn the gameobject on scene
			
			spawn = false; // stop spawing and wait for next spawn call
			counter ++; // counter counting
		}
	}
	
	public void Positioning() {
		// give position of parachute
		pos.x = Random.Range(130, 500); // give in which x-z plain parachute will be spawned
		
		// manage the height plcae
		if(pos.x > 100) {
			// custom algorithm
			offset = pos.x - 100;
			// Height rises 4 per 10 units of x beyond 100, so x 300 gives 84 + 20*4 = 164. Integer
			// Range gives 130 to 499.
			mul = offset / 10;
			
			pos.y = 84 + (mul * 4);
		}
		
		pos.z = Random.Range(-250, 250);
		
		rot.x = 0;
		rot.y = 0;
		rot.z = 0;
		rot.w = 1;
	}
}
