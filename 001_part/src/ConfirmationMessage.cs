using UnityEngine;

#pragma warning disable 0219
#pragma warning disable 0168
#pragma warning disable 0162
#pragma warning disable 0649
 
[System.Serializable]
public class ConfirmationMessage : MonoBehaviour {
	
	
	private GUITexture button;
	private string buttonName;
	private Texture defaultTexture;
	public Texture otherTexture;
	/// <summary>
	/// Every confirmation button needs BuyGui or SellGui called first; otherwise the gun name and
	/// price are empty and BuyGunYes has no parent to hide.
	/// </summary>
	public GunSelection gunSelectionScript;
	public ButtonController buttonControllerScript;
	
	private Transform superParentGui;
	private string gunName;
	private Transform root;
	
	public AudioClip sound1;




	private int gunPrice;

	private bool flag = false;
	private const float timeGap = 0.12f;
	private float clickTime ;
	private float timeSet;
	

	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake () {
		root = this.transform.root;
		
		button = this.guiTexture;
		defaultTexture = guiTexture.texture;
		buttonName = this.guiTexture.name;
	}
	
	/// <summary>
	/// Raises the mouse down event.
	/// </summary>
	public void OnMouseDown(){
		guiTexture.texture = otherTexture;
		
		flag = true;
		clickTime = Time.realtimeSinceStartup;
		timeSet = clickTime + timeGap;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>	
	public void Update (){
		if( flag )
		{
			if(Time.realtimeSinceStartup >= timeSet)
			{
				ButtonClick();
			}
		}
	}

	/// <summary>
	/// Buttons the click.
	/// </summary>
/// <summary>
/// Confirmation for buy.
///  If yes sell or buy,//disable popup,deductcash,select gun or helper accordingly.
///  
/// Confirmation for sell.
///  If yes sell or buy,//disable popup,deductcash,select gun or helper accordingly.
/// </summary>
	public void ButtonClick(){
		flag = false;
		guiTexture.texture = defaultTexture;
		switch(buttonName){
		case "BuyGunYes":
			superParentGui.gameObject.SetActive(false);
			// Negative amount deducts the full price; the new gun is then equipped and saved as
			// unlocked.
			buttonControllerScript.cashMenu.IncreaseDecreaseCash(true,-gunPrice);
			gunSelectionScript.Gun(gunName);
			
			GunPrefs(gunName,1);
			break;
		case "SellGunYes":
			
			// Sale refunds 75% with integer division; for example, 18500 gives 13875.
			buttonControllerScript.cashMenu.IncreaseDecreaseCash(true,gunPrice*3/4);

			GunPrefs(gunName,0);
			// Selling the equipped gun switches back to the pistol.
			if(PlayerWeapons.gunGuiName == gunName)
				gunSelectionScript.Gun("1.Pistol");
			
			// Lock icons are refreshed at once so the sold gun shows as locked.
			buttonControllerScript.GunLocks();
			
			break;
		}
		this.transform.parent.gameObject.SetActive(false);	
		if(!Sound.mute)
			root.audio.PlayOneShot(sound1);
	}
	
	/// <summary>
	/// Guns the prefs.
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="val">Value.</param>
	public void GunPrefs(string name,int val){
		switch(name){
		case "2.CrowGun":
			PlayerPrefs.SetInt("gun2",val);
			break;
		case "3.ShotGun":
			PlayerPrefs.SetInt("gun3",val);
			break;
		case "4.SniperRifle":
			PlayerPrefs.SetInt("gun4",val);
			break;
		case "5.MachineGun":
			PlayerPrefs.SetInt("gun5",val);
			break;
		case "6.ToyGun":
			PlayerPrefs.SetInt("gun6",val);
			break;
		case "7.SubMachineGun":
			PlayerPrefs.SetInt("gun7",val);
			break;
		case "8.RocketLauncher":
			PlayerPrefs.SetInt("gun8",val);
			break;
		}
	}
	
	/// <summary>
	/// Buys the GUI.
	/// </summary>
	/// <param name="guiSuperParent">Gui super parent.</param>
	/// <param name="price">Price.</param>
	public void BuyGui(Transform guiSuperParent,int price){
		superParentGui = guiSuperParent;
		gunPrice = price;
		gunName = superParentGui.name;
	}
	
	/// <summary>
	/// Sells the GUI.
	/// </summary>
	/// <param name="guiSuperParent">Gui super parent.</param>
	/// <param name="price">Price.</param>
	public void SellGui(Transform guiSuperParent, int price){
		superParentGui = guiSuperParent;
		gunPrice = price;
		gunName = superParentGui.name;
	}
}
