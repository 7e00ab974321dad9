using UnityEngine;

/// <summary>
/// script to perfom operations when user clicks on helper guis.
/// </summary>
#pragma warning disable 0219
#pragma warning disable 0168
#pragma warning disable 0162
#pragma warning disable 0649
 
[System.Serializable]
public class HelperPurchase : MonoBehaviour {
	
	private Transform root;
	private GUITexture button;
	private string helperName;
	
	private ButtonController btnCtrl;
	
	public HelperScript popUpScript;
	
	public GameObject popUp;
	public GameObject noMoneyBox;
	
/// <summary>
/// The Helper cost.
/// </summary>
	private int helperPrice;
	/// <summary>
	/// The select button click or not.
	/// </summary>
	private bool flag = false;
	private const float timeGap = 0.12f;
	private float clickTime ;
	private float timeSet;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake(){
		root = transform.root;
		btnCtrl = root.GetComponent("ButtonController") as ButtonController;
		button = guiTexture;
		helperName = button.name;
		print(transform.name);
	}
	
	/// <summary>
	/// Raises the mouse down event.
	/// </summary>
	public void OnMouseDown(){
		flag = true;
		clickTime = Time.realtimeSinceStartup;
		timeSet = clickTime + timeGap;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update(){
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
	/// first check if user has sufficient amount then only enable popup of yes or no confirmation.. 
	/// else display no cash box..
	/// 
	/// </summary>
	public void ButtonClick(){
		flag = false;
		switch(helperName){
		case "helper1":
			helperPrice = 5000;
			// Buy popup opens only if the working menu cash covers the price (5000 for helper1,
			// 10000 for helper2); otherwise the no-money box appears.
			if(helperPrice <= btnCtrl.cashMenu.ChangedCash()){
				popUp.SetActive(true);
				popUpScript.BuyHelper(gameObject,helperPrice);
			}
			else
				noMoneyBox.SetActive(true);
			break;
		case "helper2":
			helperPrice = 10000;
			if(helperPrice <= btnCtrl.cashMenu.ChangedCash()){
				popUp.SetActive(true);
				popUpScript.BuyHelper(gameObject,helperPrice);
			}
			else
				noMoneyBox.SetActive(true);
			break;
		}
	}
}
