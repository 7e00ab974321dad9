/*
 * Runs a coin store screen where touching one of four packs starts an in-app purchase through
 * Bonjour. Start scales every element from a 480x320 layout to the real screen and fills the pack
 * labels with their coin amounts. Update maps each new touch to one button, then keeps one status
 * coroutine per pack going. Starting a purchase lights that pack, locks all buttons and sets the
 * pack's monitor flag. Its coroutine then polls the pack's status about once a second until
 * success credits the saved "Cash" total or failure ends it. Either outcome unlocks the screen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PackTouchScreenController : MonoBehaviour
{
	public GUITexture Pack1;
	public GUITexture Pack2;
	public GUITexture Pack3;
	public GUITexture Pack4;
	public GUITexture back_button;
	public GUITexture TScreen;
	public GUIText Pack1TotalCoins;
	public GUIText Pack2TotalCoins;
	public GUIText Pack3TotalCoins;
	public GUIText Pack4TotalCoins;
	public Texture2D Pack1Texture_Normal;
	public Texture2D Pack1Texture_Glow;
	public Texture2D Pack2Texture_Normal;
	public Texture2D Pack2Texture_Glow;
	public Texture2D Pack3Texture_Normal;
	public Texture2D Pack3Texture_Glow;
	public Texture2D Pack4Texture_Normal;
	public Texture2D Pack4Texture_Glow;

	/// <summary>
	/// Coin amounts shown on the pack labels and added to "Cash" when the matching purchase reports
	/// success.
	/// </summary>
	private int Pack1Coins = 10000;
	private int Pack2Coins = 22000;
	private int Pack3Coins = 35000;
	private int Pack4Coins = 50000;
	public Font iPadFont;
	/// <summary>
	/// Set when a pack's purchase starts; while true, that pack's coroutine polls its status, and
	/// it is cleared on status 1 or 3.
	/// </summary>
	private bool MonitorStatus1 = false;
	private bool MonitorStatus2 = false;
	private bool MonitorStatus3 = false;
	private bool MonitorStatus4 = false;
	/// <summary>
	/// While true, touches on every button, back included, are ignored; it is set by
	/// disableAllButtons and cleared by enableAllButtons.
	/// </summary>
	private bool DisableAllButtons = false;
	
	//macro variables
	private bool invokeMS1 = true;
	private bool invokeMS2 = true;
	private bool invokeMS3 = true;
	private bool invokeMS4 = true;
	
	public virtual void Start()
	{
		print(transform.name);
		// Scale factors from a 480x320 layout: on a 960x640 screen both are 2, so an inset of (10,
		// 20, 100, 50) becomes (20, 40, 200, 100).
		float width = Screen.width/480.0f;
		float height = Screen.height/320.0f;
			
		//resize them on devices with different screen sizes
		Pack1.pixelInset = new Rect(Pack1.pixelInset.x*width,Pack1.pixelInset.y*height,Pack1.pixelInset.width*width,Pack1.pixelInset.height*height);
		Pack2.pixelInset = new Rect(Pack2.pixelInset.x*width,Pack2.pixelInset.y*height,Pack2.pixelInset.width*width,Pack2.pixelInset.height*height);
		Pack3.pixelInset = new Rect(Pack3.pixelInset.x*width,Pack3.pixelInset.y*height,Pack3.pixelInset.width*width,Pack3.pixelInset.height*height);
		Pack4.pixelInset = new Rect(Pack4.pixelInset.x*width,Pack4.pixelInset.y*height,Pack4.pixelInset.width*width,Pack4.pixelInset.height*height);
		back_button.pixelInset = new Rect(back_button.pixelInset.x*width,back_button.pixelInset.y*height,back_button.pixelInset.width*width   ,back_button.pixelInset.height*height);
		TScreen.pixelInset = new Rect(TScreen.pixelInset.x*width,TScreen.pixelInset.y*height,TScreen.pixelInset.width*width,TScreen.pixelInset.height*height);
		
		//disable transaction screen until a purchase is made
		TScreen.enabled = false;
			

			//Store -> Set Pack Values
			Pack1TotalCoins.pixelOffset = new Vector2(Pack1TotalCoins.pixelOffset.x*width,Pack1TotalCoins.pixelOffset.y*height);
			Pack2TotalCoins.pixelOffset = new Vector2(Pack2TotalCoins.pixelOffset.x*width,Pack2TotalCoins.pixelOffset.y*height);
			Pack3TotalCoins.pixelOffset = new Vector2(Pack3TotalCoins.pixelOffset.x*width,Pack3TotalCoins.pixelOffset.y*height);	
			Pack4TotalCoins.pixelOffset = new Vector2(Pack4TotalCoins.pixelOffset.x*width,Pack4TotalCoins.pixelOffset.y*height);	
			Pack1TotalCoins.text = "" + Pack1Coins;
			Pack2TotalCoins.text = "" + Pack2Coins;
			Pack3TotalCoins.text = "" + Pack3Coins;
			Pack4TotalCoins.text = "" + Pack4Coins;
			// Only the horizontal factor picks the larger font: a 1024-wide screen gives 2.13 and
			// switches, while an 800-wide screen gives 1.67 and keeps the default.
			if(width>=2){
				Pack1TotalCoins.font=iPadFont;
				Pack2TotalCoins.font=iPadFont;
				Pack3TotalCoins.font=iPadFont;
				Pack4TotalCoins.font=iPadFont;
			}
			//Store -> Set Pack Values	
		
	}

	public virtual void Update() 
	{

		bool b = true;
		int touches = Input.touchCount;
			
		if(touches > 0) 
		{
			// The else-if chain lets each touch trigger at most one button, with Pack1 checked
			// first; only the Began phase acts, so a held finger does not repeat a purchase.
			for (int i = 0; i < Input.touchCount; ++i) 
			{
				Touch touch = Input.GetTouch(i);
					// check to see if object is touched
					if(Pack1.enabled == b && Pack1.HitTest(touch.position)== b && DisableAllButtons==false)
					{
						//If the phase of the action was that the finger just got tapped, then do this
						if (touch.phase == TouchPhase.Began) 
						{
						  buyCoinPack1();
						}
						
					}
					
					else if(Pack2.enabled == b && Pack2.HitTest(touch.position)== b && DisableAllButtons==false)
					{
						//If the phase of the action was that the finger just got tapped, then do this
						if (touch.phase == TouchPhase.Began) 
						{
						  buyCoinPack2();
						}
						
					}
					
					else if(Pack3.enabled == b && Pack3.HitTest(touch.position)== b && DisableAllButtons==false)
					{
						//If the phase of the action was that the finger just got tapped, then do this
						if (touch.phase == TouchPhase.Began) 
						{
						  buyCoinPack3();
						}
					}
					
					else if(Pack4.enabled == b && Pack4.HitTest(touch.position)== b && DisableAllButtons==false)
					{
						//If the phase of the action was that the finger just got tapped, then do this
						if (touch.phase == TouchPhase.Began) 
						{
						  buyCoinPack4();
						}
					}
					
					else if(back_button.enabled == b && back_button.HitTest(touch.position)== b && DisableAllButtons==false)
					{
						//If the phase of the action was that the finger just got tapped, then do this
						if (touch.phase == TouchPhase.Began) 
						{
						  // Back loads the scene at build index 0.
						  Application.LoadLevel(0);
						}
					}
					
		     }
		         
		}
		
		// Each invokeMS flag is false while its coroutine runs, so no second copy starts. When a
		// pack is not monitored, its coroutine finishes at once without yielding and simply
		// re-arms the flag each frame.
		if(invokeMS1) StartCoroutine(MonitorStatus1_Func());
		if(invokeMS2) StartCoroutine(MonitorStatus2_Func());		
		if(invokeMS3) StartCoroutine(MonitorStatus3_Func());
		if(invokeMS4) StartCoroutine(MonitorStatus4_Func());

	}

	public virtual IEnumerator MonitorStatus1_Func()
	{
		// Cleared first so Update starts no other copy while this one waits.
		invokeMS1=false;
		if(MonitorStatus1==true)
		{
			int status1;		
			// Status 0 means still processing, 1 success and 3 failure; any other value is only
			// logged, and polling continues.
			status1=Bonjour.getStatusPack1();
							
			if(status1==0)
				print("Processing pack1");
			else if(status1==1)
			{
				MonitorStatus1=false;
				print("Purchased Sucessfully pack1");
				int oldCoins1 = int.Parse("" + PlayerPrefs.GetInt("Cash"));
				// Success credits this pack's coins to the saved total; for example, 5000 saved
				// plus Pack1Coins gives 15000.
				PlayerPrefs.SetInt("Cash", (oldCoins1 + Pack1Coins));					
				enableAllButtons();
			}
			else if(status1==3)
			{
				MonitorStatus1=false;
				print("Failed pack1");
				enableAllButtons();
			}	
			else
				print("In Else pack1="+status1);
				
			// Pack 1 polls first and waits afterwards, unlike packs 2 to 4, so its first check
			// happens in the frame its coroutine starts.
			yield return new WaitForSeconds (1);	
		}
		
		invokeMS1=true;
			
	}
	
	public virtual IEnumerator MonitorStatus2_Func()
	{
		invokeMS2=false;
		if(MonitorStatus2==true)
		{
			// Waiting before the poll gives the purchase a second to progress before the first
			// status check.
			yield return new WaitForSeconds (1);
			int status2;		
			status2=Bonjour.getStatusPack2();
								
			if(status2==0)
				print("Processing pack2");
			else if(status2==1)
			{
				MonitorStatus2=false;
				print("Purchased Sucessfully pack2");
				int oldCoins2 = int.Parse("" + PlayerPrefs.GetInt("Cash"));
				PlayerPrefs.SetInt("Cash", (oldCoins2 + Pack2Coins));					
				enableAllButtons();
			}
			else if(status2==3)
			{
				MonitorStatus2=false;
				print("Failed pack2");
				enableAllButtons();;
			}	
			else
				print("In Else pack2="+status2);
		}
		invokeMS2=true;
	}
	
	public virtual IEnumerator MonitorStatus3_Func()
	{
		invokeMS3=false;
		if(MonitorStatus3==true)
		{
			yield return new WaitForSeconds (1);
			int status3;		
			status3=Bonjour.getStatusPack3();
							
			if(status3==0)
				print("Processing pack3");
			else if(status3==1)
			{
				MonitorStatus3=false;
				print("Purchased Sucessfully pack3");
				int oldCoins3 = int.Parse("" + PlayerPrefs.GetInt("Cash"));
				PlayerPrefs.SetInt("Cash", (oldCoins3 + Pack3Coins));					
				enableAllButtons();
			}
			else if(status3==3)
			{
				MonitorStatus3=false;
				print("Failed pack3");
				enableAllButtons();
			}	
			else
				print("In Else pack3="+status3);
		}
		
		invokeMS3=true;
	}

	public virtual IEnumerator MonitorStatus4_Func()
	{
		invokeMS4=false;
		if(MonitorStatus4==true)
		{
			yield return new WaitForSeconds (1);
			int status4;		
			status4=Bonjour.getStatusPack4();
							
			if(status4==0)
				print("Processing pack4");
			else if(status4==1)
			{
				MonitorStatus4=false;
				print("Purchased Sucessfully pack4");
				int oldCoins4 = int.Parse("" + PlayerPrefs.GetInt("Cash"));
				PlayerPrefs.SetInt("Cash", (oldCoins4 + Pack4Coins));					
				enableAllButtons();
			}
			else if(status4==3)
			{
				MonitorStatus4=false;
				print("Failed pack4");
				enableAllButtons();
			}
			else
				print("In Else pack4="+status4);
		}
				
		invokeMS4=true;
			
	}	
	
	public virtual void buyCoinPack1() 
	{
		print("Buy Pack1 =");
		Pack1.texture = Pack1Texture_Glow;
		// Touches start no further purchase or back navigation until a monitor coroutine sees
		// status 1 or 3.
		disableAllButtons();
		// Set before the purchase call so that the coroutine Update starts next begins polling
		// this pack.
		MonitorStatus1=true;
		Bonjour.BuyThisInAppPackage1();
	}
	
	public virtual void buyCoinPack2()
	{

		print("Buy Pack2 =");
		Pack2.texture = Pack2Texture_Glow;
		disableAllButtons();
		MonitorStatus2=true;
		Bonjour.BuyThisInAppPackage2();
	}

	public virtual void buyCoinPack3() 
	{

		print("Buy Pack3 =");
		Pack3.texture = Pack3Texture_Glow;
		disableAllButtons();
		MonitorStatus3=true;
		Bonjour.BuyThisInAppPackage3();
	}

	public virtual void buyCoinPack4() 
	{

		print("Buy Pack4 =");
		Pack4.texture = Pack4Texture_Glow;
		disableAllButtons();
		MonitorStatus4=true;
		Bonjour.BuyThisInAppPackage4();
	}


	public virtual void disableAllButtons()
	{
		DisableAllButtons = true;
	}

	/// <summary>
	/// Restores the normal textures of all four packs, not only the one bought, and hides the
	/// transaction screen.
	/// </summary>
	public virtual void enableAllButtons() 
	{
		DisableAllButtons = false;
		TScreen.enabled = false;
		Pack1.texture = Pack1Texture_Normal;
		Pack2.texture = Pack2Texture_Normal;
		Pack3.texture = Pack3Texture_Normal;
		Pack4.texture = Pack4Texture_Normal;
	}
	
}
