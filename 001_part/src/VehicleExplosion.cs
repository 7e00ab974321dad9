using UnityEngine;

public class VehicleExplosion : MonoBehaviour {
	
	/// <summary>
	/// Removes the explosion one second after creation, so nothing else cleans up.
	/// </summary>
	public void Awake () {
		// Destroy own explosion
		Destroy(gameObject, 1);
	}
}
