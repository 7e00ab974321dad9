using UnityEngine;

// Selects gun and activates it and deactivates others.
[System.Serializable]
public class PlayerWeapons : MonoBehaviour {
	public bool fire=true;
	public Transform vehiSpawn ,heliSpawn;
	private int level;
	[System.NonSerialized]
	public static string gunGuiName;
	[System.NonSerialized]
	public static string gun;

	
	public virtual void Awake (){
		level = Application.loadedLevel;
	}
	
	// Use this for initialization
	//Disable firing when loaded level is 0(Main menu)
	//If gui name is null, gun is selected as Pistol
	public virtual void Start (){
		// Level 0 is the main menu: no weapon is selected there and firing is switched off.
		if (level > 0) {
			if(gunGuiName !=null)
				SelectWeapon (gun,gunGuiName);
			else
				SelectWeapon ("Pistol","1.Pistol");
		}
		if (level == 0) {
			fire = false;
		}
	}

	public virtual void Update (){
		if (fire) {
			if (Input.GetButton ("Fire1")) {
				BroadcastMessage ("Fire");
			}
		}
		// Runs every frame even when fire is false, so the aim marker keeps tracking.
		BroadcastMessage ("FindTarget",true,SendMessageOptions.DontRequireReceiver);

	}

	//Activates the selected gun and deactivates others
	public virtual void  SelectWeapon (  string gunName  ,   string weaponGuiName    ){
		// Ignored on level 0, so gun and gunGuiName keep their earlier values there.
		if (level > 0) {
			for ( var i=0; i<transform.childCount; i++ ){
				// Child objects must be named exactly as the gun names passed in, e.g. "Pistol".
				if(transform.GetChild(i).name ==gunName)
					transform.GetChild(i).gameObject.SetActive(true);
				else
					transform.GetChild(i).gameObject.SetActive(false);
			}
			gun=gunName;
			gunGuiName=weaponGuiName;
		}
	}

	public virtual void Main (){
	}

}
