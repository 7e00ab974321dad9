using UnityEngine;

/// <summary>
/// Cash Garb ButtonController script deals wit all the changes of states of the objects depending on the particular button press.

/// </summary>

#pragma warning disable 0219
#pragma warning disable 0168
#pragma warning disable 0162
#pragma warning disable 0649
 
[System.Serializable]
public class ButtonController : MonoBehaviour{

	/// <summary>
	/// The cash menu script attached to different menu objects
	/// </summary>
	/// <type>PauseMenuCash</type>
	public PauseMenuCash pauseMenuCash;
	public PauseMenuCash levelCompCash;
	public PauseMenuCash level0Cash;
	public PauseMenuCash cashMenu;
	/// <summary>
	/// The menus - main,pause,top score,level completion,game over,gun store
	/// </summary>
	/// <type>Transform</type>
	public Transform mainMenu;
	public Transform pauseMenu;
	public Transform topScoreBar;
	public Transform levelCompletion;
	public Transform gameOver;
	public Transform gunStore;
	public static GameObject currentMenu;
	
	public Transform downButtonsStore;
	public Transform lockedGunsGui;
	
	public Transform guideTexture;
	
	
	public GameObject noMoneyBox;
	public Transform tabStore;
	public Transform healthHelperGui;
	public Transform ownedHelpers;
	/// <summary>
	/// game object for quit popup in main menu
	/// </summary>
	public GameObject quitQ;
	public GameObject level0Menu;
	public Transform getCoins;
	
	/// <summary>
	/// Private variables to be accessed by other scripts.
	/// gun2,3,4,5,6,7,8 - If it is locked then 0  if open then 1
	/// name of gun gui texture to be set as it was before.
	/// level no
	/// helpers
	/// </summary>
	/// 
	/// <type>int</type>
	public static int level;
		
	private MouseLook weaponMovement;
	private PlayerWeapons weapon;
	private GunSelection gunSelectionSript;
	
	private CashCounter cashScript;
	private TruckHealth healthScript;

	/// <summary>
	/// local variables
	/// </summary>
	///<type>int</type>
	private int lock2;
	private int lock3;
	private int lock4;
	private int lock5;
	private int lock6;
	private int lock7;
	private int lock8;
	
	private string resetGunGui;
	private int resetHelper1;
	private int resetHelper2;
	private int cashOnLevelStart;
	
	private GameObject[] gunGuis = new GameObject[7];
	private int i;
	private int decrCash;
	
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake(){
		// Scene index 0 is the main menu; the root audio source stays off there and is enabled in
		// every playable level.
		level = Application.loadedLevel;
		if(level == 0)
			audio.enabled = false;
		else
			audio.enabled=true;
		i = 0;
		// Each child of lockedGunsGui must be named with a leading digit from 2 to 8 (for example
		// "3.ShotGun" goes to slot 1); a name starting with 0, 1 or a non-digit gives an index
		// outside the seven-slot array.
		foreach(Transform childPart in lockedGunsGui){
			
			string obj = childPart.name;
			int objVal = (int)char.GetNumericValue(obj[0]);
			gunGuis[objVal-2] = childPart.gameObject;
			i++;
		}
		
		// Helper and gun flags are snapshotted at scene load so ResetGunsAndHelpers can undo
		// purchases made during this level when it is replayed or restarted.
		resetHelper1 = PlayerPrefs.GetInt("actHelper1");
		resetHelper2 = PlayerPrefs.GetInt("actHelper2");
		
		
		// A missing gun key reads as 0, which GunLocks treats as locked.
		lock2 = PlayerPrefs.GetInt("gun2");
		lock3 = PlayerPrefs.GetInt("gun3");
		lock4 = PlayerPrefs.GetInt("gun4");
		lock5 = PlayerPrefs.GetInt("gun5");
		lock6 = PlayerPrefs.GetInt("gun6");
		lock7 = PlayerPrefs.GetInt("gun7");
		lock8 = PlayerPrefs.GetInt("gun8");
	}
	
	/// <summary>
	/// Start this instance.
	/// accessing all the scripts
	/// </summary>
	public void Start(){
		weaponMovement = GameObject.Find("PlayerWeapons").GetComponent("MouseLook") as MouseLook;
		weapon = GameObject.Find("PlayerWeapons").GetComponent("PlayerWeapons") as PlayerWeapons;
		gunSelectionSript = gunStore.GetComponent("GunSelection") as GunSelection;
		
		// Cash at level start is the base for the replay cost in "CurrentLevel", so later
		// purchases in this scene do not change that result.
		cashScript = LocalGameObject.playerCash.GetComponent("CashCounter") as CashCounter;
		healthScript = LocalGameObject.playerHealth.GetComponent("TruckHealth") as TruckHealth;
		
		// An empty selected-gun name falls back to the pistol, the gun that is never locked.
		if(!string.IsNullOrEmpty(PlayerWeapons.gunGuiName))
			resetGunGui = PlayerWeapons.gunGuiName;
		else
			resetGunGui = "1.Pistol";
		
		cashOnLevelStart = cashScript.CashAmount();
	}
		
	/// <summary>
	/// Function to set actions according to the button pressed.
	/// gets the button touched name to execute actions.
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	public void Button(string buttonName){
		switch(buttonName){
	       case "PauseButton":
			JCBridge.LaunchAdInterstitial();
			currentMenu = pauseMenu.gameObject;
			
			weapon.fire = false;
			
			// Cash is stored before the pause menu opens, so the menu's cash script works on a
			// snapshot until Resume writes ChangedCash back.
			LocalGameObject.VariableStore(cashScript.CashAmount());
			
			weaponMovement.enabled = false;
			
			SetActDeact(topScoreBar,false,pauseMenu,true,lockedGunsGui,true);
			SetActDeact(gunStore,true,downButtonsStore,true,tabStore,true);
			GunLocks();
			DeactivateTab(tabStore,"GunButton");
			
			pauseMenuCash.AccessCash();
			// cashMenu must point at the menu now showing; buy, sell and helper scripts read and
			// change cash through it.
			cashMenu = pauseMenuCash;
			
			gunSelectionSript.Gun(PlayerWeapons.gunGuiName);
			
			Sound.start = false;
			
			print("SZR Time Scale Check 4");
			// Time scale is set last; the button scripts time clicks with realtimeSinceStartup so
			// they still respond while the game is frozen.
			Time.timeScale = 0;
			break;
			
		case "ResumeButton":
			currentMenu = null;
			
			Time.timeScale = 1;
			weaponMovement.enabled = true;
			
			// Copies the cash changed by store purchases back before GetCash refreshes the in-game
			// counter.
			LocalGameObject.VariableStore(cashMenu.ChangedCash());
			
			SetActDeact(pauseMenu,false,topScoreBar,true,tabStore,false);
			
			SetActDeact(gunStore,false,downButtonsStore,false,lockedGunsGui,false);
			
			SetActDeact(ownedHelpers,false,healthHelperGui,false);
			
			cashScript.GetCash();
			
			Sound.start = true;
			
			weapon.fire = true;
			break;
			
	       case "NextLevelButton":
			Time.timeScale = 1;
			
			LocalGameObject.VariableStore(cashMenu.ChangedCash());
			SetActDeact(pauseMenu,false,topScoreBar,true,tabStore,false);
			
			cashScript.GetCash();
			
			// Wraps past the last level to 1 rather than 0, so the main menu is skipped; the last
			// scene of the build is GetCoins, so with 4 scenes, level 2 goes to 1.
			level += 1;
			if(level == Application.levelCount - 1)
				level = 1;
			Application.LoadLevel(level);
			VehicleSpawn.deaths = 0;
			
			// Reads the counter after GetCash so the saved cash includes store changes.
			PlayerPrefs.SetInt("Cash",cashScript.CashAmount());
			break;
	       case "NextLevelMenu":
			currentMenu = levelCompletion.gameObject;
			LocalGameObject.VariableStore(cashScript.CashAmount());
			SetActDeact(gunStore,true,downButtonsStore,true);
			SetActDeact(lockedGunsGui,true,tabStore,true);
			cashMenu = levelCompCash;
			GunLocks();
			DeactivateTab(tabStore,"GunButton");
			
			levelCompCash.AccessCash();
			
			gunSelectionSript.Gun(PlayerWeapons.gunGuiName);
			break;
	       case "CurrentLevel":
			// Replaying costs 100 per level beyond the first: level 1 is free and level 4 costs
			// 300.
			int cashReq = (level-1)*100;
			if(cashReq <= cashOnLevelStart){
				VehicleSpawn.deaths = 0;
				Application.LoadLevel(level);
				
				// The deduction comes from cash held at level start, so cash earned or spent in
				// this attempt is dropped.
				decrCash = cashOnLevelStart-cashReq;
				
				// Restores gun and helper flags to their load-time values, which cancels purchases
				// made during the failed attempt.
				ResetGunsAndHelpers();
				
				PlayerPrefs.SetInt("Cash",decrCash);
				Time.timeScale = 1;
			}		
			else
				noMoneyBox.SetActive(true);
			break;
		case "Level1":
			VehicleSpawn.deaths = 0;
			Application.LoadLevel(1);
			
			ResetGunsAndHelpers();
			Time.timeScale = 1;
			break;
		case "QuitYes":
			Application.LoadLevel(0);
			Time.timeScale = 1;
			break;
	       case "Exit":
			quitQ.SetActive(false);
			break;
		case "MainMenuButton":
			quitQ.SetActive(true);
			break;
	       case "Shop":
			SetActDeact(gunStore,true,downButtonsStore,true,lockedGunsGui,true);
			tabStore.gameObject.SetActive(true);
			
			LocalGameObject.VariableStore(cashScript.CashAmount());
			cashMenu = level0Cash;
			
			level0Menu.SetActive(true);
			currentMenu = level0Menu;
			GunLocks();
			DeactivateTab(tabStore,"GunButton");
			
			level0Cash.AccessCash();
			
			gunSelectionSript.Gun(PlayerWeapons.gunGuiName);
			break;
	       case "CoinsButton":
			// Loads a scene by name, so a scene named "GetCoins" must be in the build.
			Application.LoadLevel("GetCoins");			
			break;	
	       case "Guide":
			guideTexture.gameObject.SetActive(true);
			break;
	       case "BackButton":
			 SetActDeact(gunStore,false,downButtonsStore,false,lockedGunsGui,false);
			
			tabStore.gameObject.SetActive(false);
			SetActDeact(ownedHelpers,false,healthHelperGui,false);
			level0Menu.SetActive(false);
			break;	
		}
	}
	
	/// <summary>
	/// Tabs the specified buttonName.
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	public void Tabs(string buttonName){
		switch(buttonName){
	       case "GunButton":
			SetActDeact(healthHelperGui,false,gunStore,true,downButtonsStore,true);
			
			
			GunLocks();
			// lockedGunsGui is turned on again after GunLocks has set each lock icon.
			SetActDeact(lockedGunsGui,true,healthHelperGui,false,ownedHelpers,false);
			
			DeactivateTab(tabStore,"GunButton");
			gunSelectionSript.Gun(PlayerWeapons.gunGuiName);
			break;
	       case "HelpButton":
			DeactivateTab (tabStore, "HelpButton");
			SetActDeact(healthHelperGui,true,ownedHelpers,true);
			// Helper flag 1 means owned, so the buy icon is hidden; 0 or a missing key shows it,
			// and other values leave it unchanged.
			if(PlayerPrefs.GetInt("actHelper1") == 0)
				healthHelperGui.Find("helper1").gameObject.SetActive(true);
			else if(PlayerPrefs.GetInt("actHelper1") == 1)
				healthHelperGui.Find("helper1").gameObject.SetActive(false);

			if(PlayerPrefs.GetInt("actHelper2") == 0)
				healthHelperGui.Find("helper2").gameObject.SetActive(true);
			else if(PlayerPrefs.GetInt("actHelper2") == 1)
				healthHelperGui.Find("helper2").gameObject.SetActive(false);

			print(PlayerPrefs.GetInt("actHelper2"));
			
			SetActDeact(gunStore,false,downButtonsStore,false);
			SetActDeact(lockedGunsGui,false,ownedHelpers,true);
			break;	
		}
	}
	
	
	
	/// <summary>
	/// object1 set active and object2 set deactive.
	/// </summary>
	/// <param name="object1">Object1.</param>
	/// <param name="flag1">If set to <c>true</c> flag1.</param>
	/// <param name="object2">Object2.</param>
	/// <param name="flag2">If set to <c>true</c> flag2.</param>
	public void SetActDeact(Transform object1,bool flag1,Transform object2,bool flag2){
		// Both objects are required; a null Transform throws here.
		object1.gameObject.SetActive(flag1);
		object2.gameObject.SetActive(flag2);
	}
	
	/// <summary>
	/// object1 set active and object 2 set active and object 3 set deactive.
	/// </summary>
	/// <param name="object1">Object1.</param>
	/// <param name="flag1">object1 if set to <c>true</c> flag1.</param>
	/// <param name="object2">Object2.</param>
	/// <param name="flag2">object2 If set to <c>true</c> flag2.</param>
	/// <param name="object3">Object3.</param>
	/// <param name="flag3">If set to <c>true</c> flag3.</param>
	public void SetActDeact(Transform object1,bool flag1,Transform object2,bool flag2,Transform object3,bool flag3){
		object1.gameObject.SetActive(flag1);
		object2.gameObject.SetActive(flag2);
		object3.gameObject.SetActive(flag3);
	}
	
	/// <summary>
	/// Locks icon based on the private value of guns
	/// </summary>
	public void GunLocks(){
		i = 0;
		int gunNo;
		// Child i maps to pref "gun"+(i+2), the same slot order Awake filled; more than seven
		// children would overrun gunGuis.
		for (i = 0;i < lockedGunsGui.childCount;i++) {
			gunNo = i + 2;
			// Values other than 0 or 1 leave that icon in its current state.
			if(PlayerPrefs.GetInt("gun"+gunNo) == 0)
				gunGuis[i].SetActive(true);
			else if(PlayerPrefs.GetInt("gun"+gunNo) == 1)
				gunGuis[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Resets the guns and helpers.
	/// </summary>
	public void ResetGunsAndHelpers(){
		PlayerPrefs.SetInt("gun2",lock2);
		PlayerPrefs.SetInt("gun3",lock3);
		PlayerPrefs.SetInt("gun4",lock4);
		PlayerPrefs.SetInt("gun5",lock5);
		PlayerPrefs.SetInt("gun6",lock6);
		PlayerPrefs.SetInt("gun7",lock7);
		PlayerPrefs.SetInt("gun8",lock8);
		
		gunSelectionSript.Gun(resetGunGui);
		
		PlayerPrefs.SetInt("actHelper1",resetHelper1);
		PlayerPrefs.SetInt("actHelper2",resetHelper2);
	}
	
	/// <summary>
	/// Deactivates the tab.
	/// </summary>
	/// <param name="store">Store.</param>
	/// <param name="tabName">Tab name.</param>
	public void DeactivateTab(Transform store,string tabName){
		// Shows every tab button except the one named, so the active tab is the hidden one and the
		// others stay clickable.
		for(i = 0; i < store.childCount; i++){
			if( store.GetChild(i).name !=  tabName)
				store.GetChild(i).gameObject.SetActive(true);
			else
				store.GetChild(i).gameObject.SetActive(false);
		}
	}
}
