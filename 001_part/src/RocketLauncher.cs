/*
 * Fires a rigidbody projectile along this transform's forward axis whenever it receives Fire. A
 * reload delay and a finite ammo count limit the shots.
 */
using UnityEngine;

[System.Serializable]
public class RocketLauncher : MonoBehaviour {

	public Rigidbody projectile;

	public float initialSpeed = 60.0f;
	public float reloadTime= 0.5f;
	public int ammoCount = 20;
	/// <summary>
	/// Starting at -10 lets the first shot pass the reload check right after loading.
	/// </summary>
	private float lastShot = -10.0f;


	public virtual void Fire (){
		// With reloadTime 0.5 and a shot at 2.0, the next shot needs Time.time above 2.5.
		if (Time.time <= reloadTime + lastShot)
			return;
		if (ammoCount <= 0)
			return;
		
		var instantiatedProjectile = Instantiate(projectile, transform.position, transform.rotation) as Rigidbody;
		
		instantiatedProjectile.velocity = transform.TransformDirection(new Vector3(0, 0, initialSpeed));
		
		lastShot = Time.time;
		ammoCount--;
	}

	public virtual void Main (){
	}

}
