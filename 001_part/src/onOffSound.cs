using UnityEngine;

public class onOffSound : MonoBehaviour {
	// function used to Sound On Off
	public void SoundOnOff(bool mute) {		
		if(mute)
			audio.mute = mute;
		else
			audio.mute = false;
	}
}
