using UnityEngine;

// To select gun
[System.Serializable]
public class GunSelection : MonoBehaviour {

	public PlayerWeapons weaponScript;

	// Finds the player weapons script
	public virtual void Awake (){
		// Requires an object named "PlayerWeapons" carrying that component somewhere in the scene.
		weaponScript = GameObject.Find ("PlayerWeapons").GetComponent("PlayerWeapons") as PlayerWeapons ;
	}

	// gets the gun name and put it in switch case
	public virtual void  Gun ( string gunName  ){
		// Unlisted names do nothing. The numbered name is kept as the button name and the bare
		// name picks the weapon.
		switch (gunName) {
		case  "1.Pistol":
			ActivateGun("Pistol",gunName);
			break;
		case "2.CrowGun" : 
			ActivateGun("CrowGun" ,gunName);
			break;
		case "3.ShotGun":
			ActivateGun("ShotGun",gunName );
			break;
		case "4.SniperRifle":
			ActivateGun("SniperRifle" ,gunName);
			break;
		case  "5.MachineGun":
			ActivateGun("MachineGun" ,gunName);
			break;
		case "6.ToyGun":
			ActivateGun("ToyGun",gunName );
			break;	
		case "7.SubMachineGun":
			ActivateGun("SubMachineGun",gunName );
			break;
		
		case "8.RocketLauncher":
			ActivateGun("RocketLauncher",gunName );
			break;
		}
	}

	//To activate gun 
	public virtual void ActivateGun (  string changeGun , string gunGui   ){
		InstantiateAd.AdFlag = true;
		weaponScript.SelectWeapon (changeGun,gunGui );
		//To activate and Deactivate buttons
		Status (gunGui );
	}

	//To activate and Deactivate buttons
	private int  i  ;
	
	/// <summary>
	/// Hides the button named after the chosen gun and shows every other one, so the current gun is
	/// not offered again.
	/// </summary>
	public virtual void  Status (  string button   ){
		for ( i=0  ; i<transform.childCount; i++){
			if(transform.GetChild(i).name==button ){
				transform.GetChild (i).gameObject.SetActive (false);}
			else {
				transform.GetChild (i).gameObject.SetActive (true);
			}
		}
	}

	public virtual void Main (){
	}

}
