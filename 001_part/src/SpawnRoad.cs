using UnityEngine;

public class SpawnRoad : MonoBehaviour {
	
	public Transform roadPrefab; // assign object
	
	[System.NonSerialized]
	public static int location; // store location
	
	// Update is called once per frame
	public void Update () {
		bool ck = true; // declare a boolean variable = true
		Transform obj;
		
		// change position according to location
		if(location != null) {
			// The spawner moves 995 behind the requesting segment, so a segment at z 52 places the
			// new one at -943.
			int xAxis = location - 995;
		
			Vector3 vec = (transform.position);
			vec.z = xAxis;
			transform.position = vec;
		}
		
		// check if boolean matches and spawn new road
		if(RunningRoad.spawn == ck) {
			obj = Instantiate(roadPrefab, transform.position, Quaternion.identity) as Transform;
			obj.parent = transform;
			// Cleared so each request makes exactly one segment.
			RunningRoad.spawn = false;
		}
	}
}
