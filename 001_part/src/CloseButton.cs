using UnityEngine;

#pragma warning disable 0219
#pragma warning disable 0168
#pragma warning disable 0162
#pragma warning disable 0649
 
/// <summary>
/// Closes its parent popup after the click delay; the close sound plays at once on press.
/// </summary>
[System.Serializable]
public class CloseButton : MonoBehaviour {

	private Transform root;
	public AudioClip sound;
	
	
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
		root = this.transform.root;
		
		button = this.guiTexture;
		defaultTexture = button.texture as Texture2D;
	}
	
	/// <summary>
	/// Retreive the last highlighed button. play sound and click the button.
	/// </summary>
	public void OnMouseDown(){
		button.texture = otherTexture;
		if(sound && !Sound.mute){
			root.audio.PlayOneShot(sound);
		}
		
		flag = true;
		clickTime = Time.realtimeSinceStartup;
		timeSet = clickTime + timeGap;
	}
	
	/// <summary>
	/// Disable popup box when clicked.
	/// </summary>
/// <returns>
///  void
///  </returns>
	public void Update(){
		if( flag )
		{
			if(Time.realtimeSinceStartup >= timeSet)
			{
				ButtonClick();
			}
		}
	}
	
	public void ButtonClick(){
		flag = false;
		button.texture = defaultTexture;
		// Hides the whole popup that holds this button, not just the button.
		this.transform.parent.gameObject.SetActive(false);	
	}
}
