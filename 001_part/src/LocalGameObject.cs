using UnityEngine;

public class LocalGameObject : MonoBehaviour {
	public Transform playerTruck; // get the player truck object
	[System.NonSerialized]
	public static Transform target; // player truck as target
	public Transform cash; // assign cash guitext as created object
	[System.NonSerialized]
	public static Transform playerCash; // cash again
	public Transform health; // assign health as created object
	[System.NonSerialized]
	public static Transform playerHealth; // playerhealth as same
	public GameObject player; // player gameobject as created object	
	[System.NonSerialized]
	public static GameObject accessWeaponAim; // accessible-> variable to can be access from other scripts
	public Transform levelCompletion; // levelCompletion object
	public Transform topScoreBar;
	[System.NonSerialized]
	public static AudioSource lgAudio;
	public bool noMoreVehi; // flag to check vehicle exceeded
	public bool noMoreHeli; // flag to check helicopter exceeded
	private bool changedLevel; // flag to make sure once called -changes the level
	private ButtonController guiScript; // copy of script
	[System.NonSerialized]
	public static int cashAmount; // accessible cash amount
	
	/// <summary>
	/// Statics are filled in Awake so scripts reading them in Start find them set, and they keep
	/// their values across scene loads until overwritten.
	/// </summary>
	public void Awake () {
		audio.rolloffMode = AudioRolloffMode.Linear;
		guiScript = cash.root.GetComponent("ButtonController") as ButtonController; // copy buttoncontrolell script
		lgAudio = audio; // get audio
		accessWeaponAim = player; // player gameobject variable assigned
		playerCash =cash; // assigned cash variable
		playerHealth = health; // assigned health variable
		target = playerTruck; // assigned playertruck variable
	}		
	
	public void Update () {
		// if both vehicles and helicopters exceeded and level is not changed yet then call ChangeLevel function after 3 seconds
		if(noMoreVehi && noMoreHeli && !changedLevel) {
			changedLevel = true;
			Invoke("ChangeLevel" ,3);
		}
	}
	
	// this function to call in game level completion
	public void ChangeLevel() {
		// Both lookups need an object named PlayerWeapons in the scene.
		MouseLook copyScript1 = GameObject.Find("PlayerWeapons").GetComponent("MouseLook") as MouseLook;
		PlayerWeapons copyScript2 = GameObject.Find("PlayerWeapons").GetComponent("PlayerWeapons") as PlayerWeapons;
		
		copyScript1.enabled = false;
		copyScript2.fire = false; 		
		JCBridge.LaunchAdInterstitial();
		 print("IXLELIA Time Scale Check 1");

        // With timeScale 0, scaled movement, Invoke and WaitForSeconds stop, but buttons timed on
        // realtimeSinceStartup keep working.
        Time.timeScale = 0;
		
		levelCompletion.gameObject.SetActive(true);
		guiScript.Button("NextLevelMenu");
	}	
	
	// variable store function
	public static void VariableStore (int cashValue) {
		// CashCounter.GetCash and PauseMenuCash read this shared value.
		cashAmount = cashValue;
	}
}
