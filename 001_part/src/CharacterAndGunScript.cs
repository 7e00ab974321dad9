using UnityEngine;
using System.Collections;

public class CharacterAndGunScript : MonoBehaviour {
	
	// use to save time running from game start
	private int sec;
	/// <summary>
	/// Whole second of the last shot, which limits each gun to one shot per second.
	/// </summary>
	private int savedTime;
	private int level;
	private float fireRate;
	private string thisObject; // variable store the name of created object
	private Transform target; // object will set the aim to destroy
	private Vector3 spawnPos; // spawn position of bullet
	private Quaternion rot; // rotation of bullet
	
	// creator object and prefab assigned on editor inspector
	public Transform spawnPoint;
	public Transform bulletPrefab;
	public Transform sparkPrefab;
	public Transform vehiSpnPt;
	
	private VehicleSpawn spnScript; // create a copy of script - VehicleSpawn
	private bool fire;
	private bool fire1; // flag to enable - first truck helper
	private bool fire2; // flag to enable - second truck helper
	private bool enabl; // flag to wait 10 seconds after vehicle spawn
	public int truckFire1;
	public int truckFire2;	
	
	public AudioClip fireSound; // sound for bullet fire
	
	private AudioSource soundSrc; // variable store copy of audio component
	private BulletEffect bulletScript; // variable store copy of script - BulletEffect
	private string trTag; // string to store tag of parent transform
	
	// Use this for initialization	
	public void Awake () {
		level = Application.loadedLevel; // get the current level
		// get tag the one specified in the inspector
		trTag =  transform.transform.tag;
		// assign fire rate with a random value during start
		fireRate = Random.Range(.1f,1f);
		
		// If current level = 0 than turn the renderer off
		if(level == 0)
			transform.transform.renderer.enabled = false;
		
		// get value of trucks weapons for verifying unlocking or locking
		truckFire1 = PlayerPrefs.GetInt("actHelper1");
		truckFire2 = PlayerPrefs.GetInt("actHelper2");
	}	
	
	// Use this for initialization
	public IEnumerator Start () {
		// get the name of the game object 
		thisObject = transform.name;
		
		// create a game object using the parent 
		GameObject parent = transform.parent.gameObject;		
		
		// create a copy of script name - VehicleMove
		VehicleMove parentScript = parent.GetComponent("VehicleMove") as VehicleMove;
		
		// Guns under the spawner aim at the player truck, and guns under Truck aim at vehiSpnPt,
		// with both playing sounds through the spawner's lgObject source.
		if(transform.root.name == "VehicleSpawnPoint") { // if parent spawn point
			// cloned gameObject will aim at the player truck
			target = LocalGameObject.target;
			// assign copy of VehicleSpawn script in the variable
			spnScript = transform.root.GetComponent("VehicleSpawn") as VehicleSpawn;
			soundSrc = spnScript.lgObject.audio; // assign the soud component to the variable
		}
		
		else if(transform.parent.name == "Truck") { // if parent truck
			target = vehiSpnPt;
			// assign copy of VehicleSpawn script in the variable
			spnScript = target.GetComponent("VehicleSpawn") as VehicleSpawn;
			soundSrc = spnScript.lgObject.audio; // assign the soud component to the variable
		}
		
		// reset the flags
		enabl = false;
		fire = false;
		fire1 = false;
		fire2 = false;		
		
		// Spawned police vehicles wait 10 s and leave enabl false, so Update never turns on a
		// helper for them, while others set enabl after 8 s.
		if(parent.tag == "Police" && parentScript.spawnedVehicle)// if parent is police and spawn vehicle is true
			yield return new WaitForSeconds(10); // wait for 10 seconds
		else {
			// set flag true after interval
			yield return new WaitForSeconds(8);
			enabl = true;
		}
		
		// The saved helper flags give the starting state once the wait is over.
		if(level > 0) { // if in playable level	
			fire = true; // set fire true
			if(truckFire1 == 1) // if helper 1 is true then set flag fire1 true
				fire1 = true;
			else if(truckFire1 == 0) // if helper 1 value is 0 then flag is false
				fire1 = false;
			
			if(truckFire2 == 1) // if helper 2 is true then set flag fire2 true
				fire2 = true;
			else if(truckFire2 == 0) // if helper 2 value is 0 then flag is false
				fire2 = false;
		}			
	}	
	
	// Update is called once per frame
	public void Update() {
		if(level > 0) { // in playable levels		
			// if enable is true and unlock is true and flag fire 1 true then set it true
			if(enabl && PlayerPrefs.GetInt("actHelper1") == 1 && !fire1)
				fire1 = true;
			if(enabl && PlayerPrefs.GetInt("actHelper2") == 1 && !fire2)
				fire2 = true;				
				
			if(thisObject != "helper1" && thisObject != "helper2") { // if game object is neither helper 1 nor 2 
				if(target && fire) // if fire is true and target available then fire
					Fire();
			}
						
			// A helper is shown only while its flag is on, and is hidden otherwise.
			if(level > 0 && thisObject == "helper1") { // if level is playable and game object is helper 1
				if(fire1) { // if fire 1 is true then make the renderer on and fire
					transform.transform.renderer.enabled = true;
					Fire();
				}
				else // if fir1 i false then make the renderer off
					transform.transform.renderer.enabled = false;
			}
			else if(level > 0 && thisObject == "helper2") { // if level is playable and game object is helper 2
				if(fire2) { // if fire 2 is true then make the renderer on and fire
					transform.transform.renderer.enabled = true;
					Fire();
				}
				else // if fir2 i false then make the renderer off
					transform.transform.renderer.enabled = false;
			}
		}
		
	}
	
	// fire function to activate Shoot function
	public void Fire() {
		// Fires only while the fraction of the current second is in [fireRate, fireRate+0.1). With
		// fireRate 0.4 it fires between 12.4 and 12.5, and a frame longer than 0.1 s can skip that
		// second.
		sec = (int)Time.time; // store the current time in the varud		
		transform.LookAt(target); // focus on target
		
		// compare time with fire rate and time gap and then shoot
		if(Time.time >= (sec + fireRate) && Time.time < (sec + (fireRate + .1f)))
			Shoot(sec);
	}
	
	// Shoot function to shoot at target vehiles
	public void Shoot(object sec) {	
		// Both values box to int, so Equals compares them by value and a second repeats no shot.
		if(!object.Equals(sec, savedTime)) { // compare sec and save time
			if(fireSound) // if file sound present then play the sound from soundSrc
				soundSrc.PlayOneShot(fireSound);
			
			// Helpers also broadcast direct damage, 5 or 10 per shot, to everything under
			// vehiSpnPt, and no error is raised when nothing there receives it.
			if(thisObject == "helper1") // if game object is helper 1
				vehiSpnPt.gameObject.BroadcastMessage ("ApplyDamage", 5f, SendMessageOptions.DontRequireReceiver); // apply 5 damage to vehicle
			else if (thisObject == "helper2") // if game object is helper 2
				vehiSpnPt.gameObject.BroadcastMessage ("ApplyDamage", 10f, SendMessageOptions.DontRequireReceiver); // apply 10 damage to vehicle
			
			spawnPos = spawnPoint.position; // store spawnpoint position
			rot = transform.rotation; // store rotation
			
			BulletDamage(); // call bullet damage function
			
			// copy spark prefab and spawn under object (which is genarated by this script)
			Transform clone = Instantiate(sparkPrefab, spawnPos, rot) as Transform;
			// The spark is parented so it follows the gun.
			clone.parent = transform;
			
			savedTime = (int) sec; // save the sec to savetime
		}
	}
	
	// BulletDamage function with copy of bullet prefab and use for servicing purposes
	public void BulletDamage() {
		int layer1 = 8; // store int layer8
		int layer2 = 9; // store int layer9
		
		// copy bullet prefab and spawn
		Transform tr = Instantiate(bulletPrefab, spawnPos, rot) as Transform;
		bulletScript = tr.GetComponent("BulletEffect") as BulletEffect;
		
		tr.parent = transform; // assign this transform as parent		
				
		// This applies to every object on layers 8 and 9, not only this bullet, and repeating it
		// each shot changes nothing.
		Physics.IgnoreLayerCollision(layer2, layer1); // bullet will not hit parent layer
		
		tr.tag = "Jeep Bullet"; // assigns tag		
		
		// The force runs along the gun's forward, which LookAt has just turned toward the target.
		tr.rigidbody.AddForce(transform.forward * 6000); // adds force to move			
		
		// adds damage rate according to tag. The bullet will damage certain percentage to enemy as tag
		if(trTag == "Bike")
			bulletScript.damageRate = 1;		
		else if(trTag == "Car")
			bulletScript.damageRate = 1.2f;
		else if(trTag == "Jeep")
			bulletScript.damageRate = 1.5f;
		else if(trTag == "BigJeep")
			bulletScript.damageRate = 2f;
		else if(trTag == "Hummer")
			bulletScript.damageRate = 2.5f;
		else if(trTag == "Tank")
			bulletScript.damageRate = 3;		
	}
}
