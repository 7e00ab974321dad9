/*
 * Destroys the game object of any collider that enters this trigger.
 */
using UnityEngine;

public class CarDestroy : MonoBehaviour {	
	
	public void OnTriggerEnter (Collider hit) {
		Destroy(hit.gameObject);	
	}
}
