using UnityEngine;

/// <summary>
/// Buying controller is attached to the object that checks whether it needs to be bought or sold.
/// </summary>
#pragma warning disable 0219
#pragma warning disable 0168
#pragma warning disable 0162
#pragma warning disable 0649
 
[System.Serializable]

public class BuySellController : MonoBehaviour {

	/// <summary>
	/// The Checking popup box 
	/// </summary>
	/// <type>Transform</type>
	public Transform popUpBox;
	/// <summary>
	/// The No Cah warning Box
	/// </summary>
	public GameObject warningBox;
	
	/// <summary>
	/// The button name and gun name to access purchase cash
	/// </summary>
	private string buttonName;
	private string gunName;
	
	/// <summary>
	/// controller of the button
	/// </summary>
	/// <type>ButtonController</type>
	private ButtonController btnCtrl;
	/// <summary>
	/// The Confirmation Script.
	/// </summary>
	public ConfirmationMessage confirm;
	/// <summary>
	/// The pause menu cash script.
	/// </summary>
	public MonoBehaviour pauseCashScript;
	/// <summary>
	/// The price of particular gun.
	/// </summary>
	private int gunPrice;
	
	private GUITexture button;
	private Texture2D defaultTexture;
	public Texture2D otherTexture;
	
	private bool flag = false;
	private const float timeGap = 0.12f;
	private float clickTime ;
	private float timeSet;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake(){
		// The parent object's name picks the price in CheckCash and names the gun handed to the
		// confirmation box.
		gunName = transform.parent.name;
		button = this.guiTexture;
		buttonName = button.name;
		defaultTexture = button.texture as Texture2D;
		btnCtrl = transform.root.GetComponent("ButtonController") as ButtonController;
	}
	
	/// <summary>
	/// Raises the mouse down event.
	/// Hightlight the current button.
	/// </summary>
	public void OnMouseDown(){
		button.texture = otherTexture;
		
		flag = true;
		clickTime = Time.realtimeSinceStartup;
		timeSet = clickTime + timeGap;
	}
	
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update(){
/// <summary>
/// Ensures only one click within time gap
/// </summary>
/// <returns>
///  void
/// </returns>
		if( flag )
		{
			if(Time.realtimeSinceStartup >= timeSet)
			{
				ButtonClick();
			}
		}
	}
	
	/// <summary>
	/// Buttons operation after click.
	/// </summary>
/// <summary>
/// Revert highlighted button.
/// Pops up different boxes for Buy and Sell
/// Buy - Warning or Confirmation.
/// Sell -  With Confirmation.
/// </summary>
	public void ButtonClick(){
		flag = false;
		button.texture = defaultTexture;
		
		switch(buttonName){
		case "buy":
			CheckCash();
			
			// Compares with the menu's working cash, which includes purchases made while the menu
			// is open.
			if(btnCtrl.cashMenu.ChangedCash() >= gunPrice){
				popUpBox.gameObject.SetActive(true);
				confirm.BuyGui(transform.parent,gunPrice);
			}
			else{
				warningBox.SetActive(true);
			}
			break;
		case "sell":
			popUpBox.gameObject.SetActive(true);
			// Price is set before SellGui, which stores it; ConfirmationMessage pays back three
			// quarters of it.
			CheckCash();
			
			confirm.SellGui(transform.parent,gunPrice);
			break;
		}
	}
	/// <summary>
	/// Checks the price of the current gun or weapon.
	/// </summary>
	public void CheckCash(){
		// An unlisted name leaves gunPrice at its previous value, 0 at first.
		switch(gunName){
		case "2.CrowGun":
			// Prices rise with slot number, from 5000 for slot 2 to 80000 for slot 8.
			gunPrice = 5000;
			break;
		case "3.ShotGun":
			gunPrice = 12000;
			break;
		case "4.SniperRifle":
			gunPrice = 18500;
			break;
		case "5.MachineGun":
			gunPrice = 25200;
			break;
		case "6.ToyGun":
			gunPrice = 35500;
			break;
		case "7.SubMachineGun":
			gunPrice = 42000;
			break;
		case "8.RocketLauncher":
			gunPrice = 80000;
			break;
		}
	}
}
