using UnityEngine;

[System.Serializable]
public class WeaponAim : MonoBehaviour {

	public Renderer aim;
	private PlayerWeapons tempPlayerWeaponScript;
	GameObject vehicleSpawnPoint;
	UnityScript.Lang.Array vehicle;
	UnityScript.Lang.Array vehicleArray;
	private int vehicleNos;
	private int j;
	GameObject heliSpawnPoint;
	UnityScript.Lang.Array helicopter;
	UnityScript.Lang.Array heliArray;
	private int heliNos;
	private int k;


	public virtual void Start (){

		// The parent must hold PlayerWeapons with vehiSpawn and heliSpawn assigned.
		tempPlayerWeaponScript  = transform.parent.GetComponent("PlayerWeapons") as PlayerWeapons;
		
		// State Police Vehicles
		vehicleSpawnPoint= tempPlayerWeaponScript.vehiSpawn.gameObject;

		// State Helicopter
		heliSpawnPoint= tempPlayerWeaponScript.heliSpawn.gameObject ;
		
		VehicleStore ();

		HelicopterStore ();
	}

	//To record Police Vehicles in to array
	public virtual void VehicleStore (){
		// State Police Vehicles
		vehicle = new UnityScript.Lang.Array();

		// The result includes the spawn point itself, so its own tag is checked too.
		vehicleArray = vehicleSpawnPoint.GetComponentsInChildren (typeof(Transform));

		foreach(Transform child in  vehicleArray){
			if(child.tag=="Police") {
				vehicle.Add(child);
				// FindTarget loops up to vehicleNos, so it must match the number of entries added.
				vehicleNos = vehicleNos + 1;
			}
		}
	}
	//To record Police Helicopter in to array
	public virtual void HelicopterStore (){
		// State Helicopter
		helicopter = new UnityScript.Lang.Array();

		heliArray = heliSpawnPoint.GetComponentsInChildren (typeof(Transform));

		foreach(Transform child in  heliArray){
			if(child.tag=="Helicopter") {
				helicopter.Add(child);
				heliNos = heliNos + 1;
			}
		}
	}

	//To update vehicle array when police car or police helicopter is added
	public virtual void UpdateVehicleArray ( string vehicleTag    ){
		// Counts are reset before storing again because the store methods add to them.
		if (vehicleTag == "Police") {
			vehicle.Clear ();
			vehicleArray.Clear ();
			vehicleNos = 0;
			VehicleStore();
		}
		
		if (vehicleTag == "Helicopter") {
			helicopter.Clear ();
			heliArray.Clear ();
			heliNos = 0;
			HelicopterStore();
		}
	}

	//Find target, To check the target is actually in the range
	public virtual void FindTarget ( bool flag    ){
		// Stays 0 when the ray hits no Police or Helicopter, so no bar is spared below.
		int instanceID = 0;
		
		// Does the ray intersect any objects
		var forward = transform.TransformDirection(Vector3.forward);
		RaycastHit hit = new RaycastHit();
		Health healthScript;

		// Range is 150 units; on a miss the marker keeps its last position and state.
		if (Physics.Raycast(transform.position, forward, out hit, 150)) {
			
			if(hit.transform.tag=="Police" || hit.transform.tag=="Helicopter"){
				
				hit.collider.SendMessageUpwards("Visibility",true,SendMessageOptions.DontRequireReceiver);
				
				// Matched below against the stored transforms, so only a collider on the tagged
				// object itself keeps its bar shown.
				instanceID=hit.transform.GetInstanceID();
			}
			if(aim){
				
				aim.enabled = true;
				aim.transform.position= hit.point ;
				var aimPosition = aim.transform.position;
				// The marker sits 1 unit left of the hit point in world x, e.g. hit at x=10 puts
				// it at x=9.
				aimPosition.x = (hit.point.x)-1  ;
				aim.transform.position = aimPosition;
			}
		}
		
		
		
		//To turn off health bar of Police Vehicles , Which are not aimed
		
		for(j =0 ;j <vehicleNos ;j++){

			// The Transform cast and null check skip entries whose object was destroyed since the
			// last store.
			if((vehicle .length  >=0 ) && (vehicle[j] as Transform != null)){ 
				healthScript=null;
				var child= vehicle[j] as Transform;
				healthScript =	child.GetComponent("Health") as Health ;
				// Only bars already shown are hidden; RequireReceiver logs an error if nothing
				// handles Visibility.
				if(child.GetInstanceID()!=instanceID && healthScript.visible==true){
					child.BroadcastMessage("Visibility",false,SendMessageOptions.RequireReceiver);
				}
			}
		}
		
		
		//To turn off health bar of Police Helicopter ,Which are not aimed
		
		for( k =0 ;k <heliNos ; k++){
			if((helicopter.length >=0 ) && (helicopter[k] as Transform != null)){
				var heliChild= helicopter[k] as Transform;
				healthScript =	heliChild.GetComponent("Health") as Health ;
				if(heliChild.GetInstanceID()!=instanceID && healthScript.visible==true){
					heliChild.BroadcastMessage("Visibility",false,SendMessageOptions.RequireReceiver);
				}
			}
		}
	}

	public virtual void Main (){
	}

}
