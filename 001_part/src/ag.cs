/*
 * On spawn, sends DestroyDirect to every collider within explosionRadius. If a particle emitter
 * exists, it emits for half a second. The object then destroys itself explosionTimeout seconds
 * later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ag : MonoBehaviour {

	public float explosionRadius = 5.0f;
	public float explosionPower= 10.0f;
	public float explosionDamage = 100.0f;
	public float explosionTimeout = 2.0f;

	public virtual IEnumerator Start (){
		// Apply damage to close objects
		var explosionPosition = transform.position;
		var colliders = Physics.OverlapSphere (explosionPosition, explosionRadius);
		foreach (var hit in colliders)
			hit.BroadcastMessage ("DestroyDirect", SendMessageOptions.DontRequireReceiver);
		
		// Particle
		if (particleEmitter) {
			particleEmitter.emit = true;
			// Start runs as a coroutine, so this pause delays the Destroy below; with defaults the
			// object lasts about 2.5 s.
			yield return new WaitForSeconds (0.5f);
			particleEmitter.emit = false;
		}
		
		// Destroy
		Destroy (gameObject, explosionTimeout);
		
	}

	public virtual void Main (){
	}

}
