using UnityEngine;

/// <summary>
/// Button name controls the changes that occur when a button is pressed.
/// Clicking the button once done double clicking is restricted.
/// </summary>

[System.Serializable]
public class ButtonName : MonoBehaviour {

/// <summary>
/// Root object of the transform and undersirable objects.
/// </summary>
	private Transform root;
/// <summary>
/// Button.
/// </summary>
///<type>GUITexture</type>
	private GUITexture button;

/// <summary>
/// The name of the button.
/// </summary>
	private string buttonName;
	public ButtonController buttonControllerScript;

/// <summary>
/// The sound1 and sound2 of the button.
/// </summary>
	public AudioClip sound1;
	public AudioClip sound2;
	
/// <summary>
/// The button original texture and replaceable object texture.
/// </summary>
	private Texture2D defaultTexture;
	public Texture2D otherTexture;
	
	private bool flag = false;
/// <summary>
/// The time gap to ensure only one click at a time.
/// </summary>
	private const float timeGap = 0.12f;
	private float clickTime ;
	private float timeSet;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake(){
		root = this.transform.root;
		button = this.guiTexture;
		// The GUITexture object name is the command string passed to ButtonController.Button, so
		// it must match one of its case labels.
		buttonName = button.name;
		defaultTexture = button.texture as Texture2D;
		buttonControllerScript = transform.root.GetComponent("ButtonController") as ButtonController;
	}
	
	/// <summary>
	/// This button will be called when the view with button is enabled.
	/// </summary>
	public void OnEnable(){
		// Delayed so the sound plays after the menu object has finished enabling.
		Invoke("SoundPlay",0.1f);
	}
	

	/// <summary>
	/// Raises the mouse down event.
	/// </summary>
	public void OnMouseDown(){
		button.texture = otherTexture;
		if(sound2 && !Sound.mute){
			root.audio.PlayOneShot(sound2);
		}
		// Real time is used because the pause menu sets Time.timeScale to 0.
		clickTime = Time.realtimeSinceStartup;
		
		flag = true;
		// The action runs 0.12 s after the press, keeping the pressed texture visible; a repeat
		// press in that window only moves the deadline, so one action follows.
		timeSet = clickTime + timeGap;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update(){
/// <summary>
/// If clicked then handle the click once the time gap has passed, allowing only one click
/// </summary>
/// <returns>
///  void
///  </returns>
		if( flag )
		{
			if(Time.realtimeSinceStartup >= timeSet)
			{
				ButtonClick();
			}
		}
	}
		
	/// <summary>
	/// When button clicked
	/// </summary>
	public void ButtonClick(){
		flag = false;
		button.texture = defaultTexture;
		buttonControllerScript.Button(buttonName);
	}
	
	/// <summary>
	/// Sounds the play
	/// </summary>
	public void SoundPlay(){
		if(sound1 && !Sound.mute){
			root.audio.PlayOneShot(sound1);
		}
	}
}
