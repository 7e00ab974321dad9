using UnityEngine;

#pragma warning disable 0219
#pragma warning disable 0168
#pragma warning disable 0162
#pragma warning disable 0649
 
[System.Serializable]
public class Sound : MonoBehaviour {

	/// <summary>
	/// Whether to mute/unmute all sounds or turn on/off volume.
	/// </summary>
	public static bool mute = false;
	/// <summary>
	/// Cleared while paused so Update turns off every non-GUI audio source; set back on resume.
	/// </summary>
	public static bool start = true;
	
	
	/// <summary>
	/// Root of the transform.
	/// </summary>
	private Transform root;
	
	public GameObject soundButton;
	
/// <summary>
/// sound button click play.
/// </summary>
	public AudioClip sound;
	
	public int level;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake(){
		root = this.transform.root;
		level = Application.loadedLevel;
		// A new scene always starts with sound sources enabled, even if the previous scene was
		// paused.
		start = true;
	}

	/// <summary>
	/// Raises the mouse down event.
	/// Activate other Speaker gui when a gui is clicked
	/// to avoid conflict due to settings between differnt guis.
	/// </summary>
	public void OnMouseDown(){
		if(root.name == "GUI"){
			if(audio && !audio.mute){
				root.audio.Play();
			}
		}
		
		// Play and mute icons are a pair: pressing one hides it and shows its partner via
		// soundButton.
		if(transform.name == "SoundPlay"){
			mute = true;
			transform.gameObject.SetActive(!mute);
			soundButton.SetActive(mute);
			root.audio.mute = mute;
		}
		else if(transform.name == "SoundMute"){
			mute = false;
			soundButton.SetActive(!mute);
			transform.gameObject.SetActive(mute);
			root.audio.mute = mute;
		}		
	}
	
	/// <summary>
	/// Raises the enable event.
	/// Active or deactivate Guis accordingly on setting initialization of each new scene.
	/// </summary>
	public void OnEnable(){
		// mute is static, so each new scene shows the icon matching the setting from the last
		// scene.
		if(transform.name == "SoundPlay")
				transform.gameObject.SetActive(!mute);
		else if(transform.name == "SoundMute")
				transform.gameObject.SetActive(mute);
	}
	
	public void Update(){
	// Applies the shared mute and pause state each frame to this object's own audio source.
	if(audio && transform.name != "GUI"){
		if(audio.mute != mute)
			audio.mute = mute;
	}
		
	if(audio && transform.name != "GUI"){
		if(audio.enabled != start)
			audio.enabled = start;
	}
	}
}
