using UnityEngine;

/// <summary>
///   script to perform operations on click of yes or no after purchasing helper
/// </summary>
#pragma warning disable 0219
#pragma warning disable 0168
#pragma warning disable 0162
#pragma warning disable 0649
 
[System.Serializable]
public class HelperScript : MonoBehaviour {
	
	private ButtonController btnCtrl;
	
	private Transform root;
	private GameObject selectedHelper;
	private int price;
	
	private PauseMenuCash cashScript;

	private GUITexture button;	
	private string buttonName;
	private string helperName;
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
		root = transform.root;
		btnCtrl = root.GetComponent("ButtonController") as ButtonController;
		button = guiTexture;
		defaultTexture = button.texture as Texture2D;
		buttonName = transform.name;
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start(){
		// Taken once at Start; if cashMenu changes to another menu later, this keeps using the
		// first one.
		cashScript = btnCtrl.cashMenu;
		print(transform.name);
	}
	
	/// <summary>
	/// Raises the mouse down event.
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
		if( flag )
		{
			if(Time.realtimeSinceStartup >= timeSet)
			{
				ButtonClick();
			}
		}
	}
	
	/// <summary>
	/// Buttons click operation after clicked.
	/// check for yes and no buttons.
	/// Yes - Detect the helper to set as activated in game and save to prefs for future use
	/// No - do nothing
	/// Repspectively decrease cash.
	/// </summary>
	public void ButtonClick(){
		flag = false;
		button.texture = defaultTexture;
		switch(buttonName){
		// Writes the owned flag that HelpButton reads to hide the icon; "No" only closes the
		// popup.
		case "Yes":
			//pref needs to be made 1 for particular helper
			if(selectedHelper.name == "helper1")
				PlayerPrefs.SetInt("actHelper1", 1);
			else if(selectedHelper.name == "helper2")
				PlayerPrefs.SetInt("actHelper2", 1);
			
			// selectedHelper is set by BuyHelper; pressing Yes first would fail here.
			selectedHelper.SetActive(false);
			
			cashScript.IncreaseDecreaseCash(true,-price);
			//deduct money
			break;
		case "No":
			break;
		}
		transform.parent.gameObject.SetActive(false);

	}

	/// <summary>
	/// Buys the helper.
	/// saves the helper and its price in local variable.
	/// </summary>
	/// <param name="helper">Helper.</param>
	/// <param name="helperPrice">Helper price.</param>
	public void BuyHelper(GameObject helper,int helperPrice){
		selectedHelper = helper;
		price = helperPrice;
	}
}
