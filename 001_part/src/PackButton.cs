/*
 * Turns a press on a coin pack into a purchase request and credits coins when the answer comes
 * back. A press swaps in the pressed texture, stores the pack number 1 to 4 in
 * JCBridge.inAppRequest, and restores the texture after a short delay. Each frame, Update reads
 * JCBridge.inAppResponse, adds this button's amount to the saved "Cash" total, and then clears the
 * response.
 */
using UnityEngine;

[System.Serializable]
public class PackButton : MonoBehaviour
{
	private string myName;
	public GUIText myPrice;
	private int amount;
	private GUITexture button;
	private Texture2D defaultTexture;
	public Texture2D otherTexture;
	private bool flag = false;
	/// <summary>
	/// Seconds the pressed texture stays before Update restores the default one.
	/// </summary>
	private float timeGap = 0.12f;
	private float clickTime;
	private float timeSet;
	
	public virtual void Awake ()
	{
		button = guiTexture;
		defaultTexture = (Texture2D)guiTexture.texture;
	}
	
	public virtual void Start ()
	{
		myName = transform.name;
		// The coin amount credited on success is parsed from the price label's text, so that label
		// must hold a whole number.
		amount = UnityScript.Lang.UnityBuiltins.parseInt(myPrice.text);
	}	
	
	public virtual void OnMouseDown ()
	{
	button.texture = otherTexture;
	flag = true;	
	clickTime = Time.realtimeSinceStartup;	
	// The texture reverts on the first frame at or after timeSet; a press at 5.00 s restores it at
	// 5.12 s or later.
	timeSet = clickTime+timeGap;
	
	// Objects with any other name only get the press effect and set no request.
	if(this.name.Equals("Pack1"))
		BuyCoinPack1();
	else if(this.name.Equals("Pack2"))
		BuyCoinPack2();
	else if(this.name.Equals("Pack3"))
		BuyCoinPack3();
	else if(this.name.Equals("Pack4"))
		BuyCoinPack4();
	}
	
	
	public virtual void Update ()
	{
		if(flag==true && Time.realtimeSinceStartup>=timeSet)
		ButtonClick();
	
		// A paid answer is the number of the pack bought, and only that pack's button adds its coins.
		if(JCBridge.inAppResponse < 0 || JCBridge.inAppResponse > 0 && myName == "Pack" + JCBridge.inAppResponse)
		{
			if(JCBridge.inAppResponse == 1)
			{
				PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash")+amount);

			}
			if(JCBridge.inAppResponse == 2)
			{	
				PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash")+amount);

				
			}
			if(JCBridge.inAppResponse == 3)
			{
				PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash")+amount);

			}
			if(JCBridge.inAppResponse == 4)
			{
				PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash")+amount);
			}			
			if(JCBridge.inAppResponse == -1)
			{
				print("purchase unsuccessful...");
			}
		
			print("coins: "+PlayerPrefs.GetInt("Cash"));
			
			// Resetting to 0 consumes the answer so it is credited once; a negative answer is
			// cleared by whichever button's Update sees it first.
			JCBridge.inAppResponse=0;
		}	
		
	}
	
	public virtual void ButtonClick ()
	{
	flag = false;
	button.texture = defaultTexture;
	}
	
	public virtual void BuyCoinPack1 ()
	{
		JCBridge.inAppRequest=1;
		print("CoinPack1 Clicked");
	}
	
	public virtual void BuyCoinPack2 ()
	{
		JCBridge.inAppRequest=2;
		print("CoinPack2 Clicked");
	}
	public virtual void BuyCoinPack3 ()
	{
		JCBridge.inAppRequest=3;
		print("CoinPack3 Clicked");
	}
	public virtual void BuyCoinPack4 ()
	{
		JCBridge.inAppRequest=4;
		print("CoinPack4 Clicked");
	}
	
}
