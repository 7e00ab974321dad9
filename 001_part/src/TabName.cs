using UnityEngine;

public class TabName : MonoBehaviour {
	
	private string tabName; // Assigns button name
	private Transform root; // stores root transform	
	public AudioClip sound; // sound to be played
	
	private bool flag; // flag to to trigger button action
	private float timeGap; // time gap between two action 
	private float clickTime; // start time of action
	private float timeSet; // set time in terms of timeGap for actions
				
	// Use this for initialization
	
	public TabName () {
		timeGap = 0.12f; // assigns timeGap
	}
				
	public void Awake () {
		root = transform.root; // assigns root transform
		tabName = transform.name; // assigns the name of the tab button 
	}
	
	// on mouse down function - this function is called when mouse is pressed
	public void OnMouseDown () {		
		// The click sound plays at once, while the tab action waits 0.12 s.
		if(sound && !Sound.mute) // checks sound is available and mute variable is false
			root.audio.PlayOneShot(sound); // play sound		
		
		flag = true; // flag value is true
		// Real time keeps the delay working while Time.timeScale is 0.
		clickTime = Time.realtimeSinceStartup; // clickTime is set when mouse is pressed and stored in seconds from game satrted running
		timeSet = clickTime + timeGap; // timeSet is set		
	}
	
	// Update is called once per frame
	public void Update () {			
		// checks if fla is true and real time is greater than timeSet
		if(flag && Time.realtimeSinceStartup >= timeSet)			
			ButtonClick();
	}
	
	// ButtonClick function call ButtonController esp. the Function which opens the desired tab
	public void ButtonClick () {
		flag = false; // flag value is false
		// The tab hides itself first, and ButtonController then opens the tab named after this
		// object, so renaming the object changes which tab opens.
		gameObject.SetActive(false); // Set gui inactive	
		
		ButtonController guiScript = root.GetComponent("ButtonController") as ButtonController; // create copy of button controller script		
		guiScript.Tabs(tabName); // call Function of ButtonController and pass the tab name
	}			
}
