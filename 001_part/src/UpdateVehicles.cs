using UnityEngine;
using System.Collections;

public class UpdateVehicles : MonoBehaviour {
	
	private bool move; // key if can move
	public GUITexture signal1;
	public GUITexture signal2;
	public GUITexture signal3;
	public GUITexture signal4; // gui texture used during the countdown	
	public AudioSource counting1; // sound played source
	public AudioClip counting2; // sound 2
	public AudioClip counting3; // sound 3
	public AudioClip music; // musci for tab page
	public AudioClip music1; // music for level page
	public int level; // level variable
	public int i; // counter to play music once
	
	// Hide Gui and swap position - for tab levels
	public void Awake() {
		// Fixed start position, raised to y 10 in scene 0 and kept at y 15 otherwise.
		Vector3 pos = transform.position;
		pos.z = -10;	
		pos.x = -25;	
		pos.y = 15;
		transform.position = pos;
		level = Application.loadedLevel;
		
		// if tab level then swap positions
		if(level == 0) {
			pos = transform.position;
			pos.y = 10;
			transform.position = pos;
		}
			
		// if playable level make all gui texture diabled
		if(level > 0)
			SignalStatus(false);
		
	}	
	
	// Use this for initialization
	public IEnumerator Start() {
		// The vehicles stay put until the countdown ends, about 4.1 s after load.
		move = false;
		
		// checks current level
		if(level > 0) { // if not tab pages or loader levels
		
			yield return new WaitForSeconds(.1f);
			
			// The first cue plays through the separate counting1 source, and the later cues play
			// through this object's own source.
			if(!Sound.mute) // checks if sound is mute or not
				counting1.Play(); // plays counting1 sound
			
			signal1.enabled = true; //	gui texture needed to display - counting Ready
			yield return new WaitForSeconds(1); // wait for one second
			signal1.enabled = false; // gui texture deactivate - counting Ready
			
			if(!Sound.mute) // checks if sound is mute or not
				audio.PlayOneShot(counting2); // plays counting2 sound
			
			signal2.enabled = true; //gui texture needed to display - counting steady
			yield return new WaitForSeconds(1); // wait for one second
			signal2.enabled = false; // gui texture deactivate - counting Steady
			
			if(!Sound.mute) // checks if sound is mute or not
				audio.PlayOneShot(counting3); // plays counting3 sound
			
			signal3.enabled = true;	 //gui texture needed to display - counting GO!
			yield return new WaitForSeconds(1); // wait for one second
			signal3.enabled = false;// gui texture deactivate - counting GO!
						
			// The fourth texture shows for one second without a sound.
			signal4.enabled = true; //gui texture needed to display - counting GO!
			yield return new WaitForSeconds(1); // wait for one second
			signal4.enabled = false;// gui texture deactivate - counting GO!
			move = true;
		}
		else if(level == 0) // If tab
			i = 0;
	}
	
	// function to select music
	public void MusicSelection (AudioClip musicObject, bool @bool) {
		audio.clip = musicObject; // music will give and played
		audio.Play();
		audio.loop = @bool;// music will loop if bool is true
	}
	
	// gui function used during countdown
	public void SignalStatus (bool flag) {
		signal1.enabled = flag;
		signal2.enabled = flag;
		signal3.enabled = flag;
		signal4.enabled = flag;
	}
	
	// Update is called once per frame
	public void Update () {
		// this tab will move to a certain position
		if(move && Time.timeSinceLevelLoad < 8)
			transform.Translate((Time.deltaTime * (-10)), 0, (Time.deltaTime * (-10)));
		
		// if reached that position then stop 
		if(transform.position.x <= -59)
			move = false;
		
		// if level is 0 then playmusic
		if(level == 0 && audio && i == 0) {
			MusicSelection(music, true);
			i++;
		}			
	}
	
	// This is an important function - it counts vehicle as diesable during destroyed or some vehicle goes very far
	public void Vehicle (string vehicleTag) {
		// vehicle array count descreased by 1 because vehicels are destroed at the seamless intervals
		
		// this broadcast is attached to create objects from script VehicleSpawn 
		BroadcastMessage ("UpdateVehicleArray", vehicleTag, SendMessageOptions.RequireReceiver);
	}	
}
