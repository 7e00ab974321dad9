using UnityEngine;

public class PauseMenuCash : MonoBehaviour {
	
	private int actualCash; // store cash
	private int level; // store level
	
	public void Awake () {
		level = Application.loadedLevel; // store current level
	}			
	
	// access total cash amount
	public void AccessCash() {
		// Playable levels read the shared in-game amount, while scene 0 reads the saved one.
		if(level > 0) {		
			actualCash = LocalGameObject.cashAmount; // use total cash from static variable
			guiText.text = string.Empty + actualCash; // display total cash on ui
		}			
		else {
			actualCash = PlayerPrefs.GetInt("Cash"); // use total cash from playerpref
			guiText.text = string.Empty + actualCash; // display total cash on ui
		}
	}
	
	// function to call to increase or decrease cash
	public void IncreaseDecreaseCash (bool increase, int amount) {		
		// The sign of amount sets the direction, so spending passes a negative amount.
		actualCash += amount; // increase or decrease cash
		
		// change color to red
		guiText.material.color = new Color(1,0,0); 		
		guiText.text = string.Empty + actualCash; // display total cash on ui		
	}
	
	// access the total amount
	public int ChangedCash () {
		return actualCash;
	}	
	
	// function will be called when object get disabled - if level tab then save cash
	public void OnDisable () {
		// Only scene 0 saves here.
		if(level == 0) { // if level is 0
			PlayerPrefs.SetInt("Cash", actualCash); // save cash ammount in playerpref
		}		
	}
}
