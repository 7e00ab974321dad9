/*
 * Projectile that destroys itself after timeOut seconds or on its first collision. On impact it
 * spawns the explosion prefab at the contact point.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof(Rigidbody))]
public class Rocket : MonoBehaviour {
	public GameObject explosion;

	public float timeOut = 3.0f;

	public bool alive = true;

	public virtual void Start (){
		Invoke ("Kill", timeOut);
	}

	public virtual void OnCollisionEnter ( Collision collision   ){
		var contact = collision.contacts[0];
		// Turns the prefab's up axis onto the surface normal, so the explosion faces out of the
		// hit surface.
		var rotation= Quaternion.FromToRotation(Vector3.up,contact.normal);
		Instantiate(explosion ,contact.point,rotation );
		Kill();
	}
	
	public virtual void Kill (){

		var emitter = GetComponentInChildren (typeof(ParticleEmitter)) as ParticleEmitter;
		if(emitter )
			emitter.emit = false;
		
		// Detached children survive the Destroy below, letting already emitted particles play out
		// after emission stops.
		gameObject.transform .DetachChildren ();

		Destroy (gameObject);
	}

	public virtual void Main (){
	}
}
