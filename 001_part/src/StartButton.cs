using UnityEngine;

public class StartButton : MonoBehaviour {		
	
	private GUITexture button; // stores gui texture
	private bool flag; // flag to to trigger button action
	private float timeGap; // time gap between two action 
	private float clickTime; // start time of action
	private float timeSet; // set time in terms of timeGap for actions
	
	// Use this for initialization	
	
	public StartButton() {
		timeGap = 0.12f; // assigns timeGap
	}
	
	public void Awake () {
		button = guiTexture; // assigns gui texture from root
	}		
	
	// on mouse down function - this function is called when mouse is pressed
	public void OnMouseDown(){
		// The texture stays hidden until the delayed action runs, which shows the press.
		button.enabled = false; // gui texture appearance is off
		flag = true; // flag value is true
		// Real time is used so the 0.12 s delay still runs out while Time.timeScale is 0.
		clickTime = Time.realtimeSinceStartup; // clickTime is set when mouse is pressed and stored in seconds from game satrted running
		timeSet = clickTime + timeGap; // timeSet is set
	}
	
	// Update is called once per frame
	public void Update() {
		// checks if fla is true and real time is greater than timeSet
		if(flag && Time.realtimeSinceStartup >= timeSet)			
			ButtonClick();		
	}
	
	// ButtonClick loads the next level
	public void ButtonClick() {
		flag = false; // flag value is false
		button.enabled = true; // appearance of texture turns ON
		// Scene index 1 is loaded, so the build order decides which scene this is.
		Application.LoadLevel(1); // loading the next Level
	}
}
