using UnityEngine;
using System.Collections;

public class CashCounter : MonoBehaviour {
	
	private int totalCash; // Total cash amount
	private int cashCounter; // increment the cash amount
	private bool counting; // flag if counting is in progress 
	
	public void Awake () {
		// Assigns the the total cash amount from playerpref
		totalCash += PlayerPrefs.GetInt("Cash");
		cashCounter = totalCash;
		guiText.text = string.Empty + totalCash; // guiText displays the stored cash amount
		
		// Checks if it is the local game object
		if(transform.name == "LocalGameObject")
			audio.rolloffMode = AudioRolloffMode.Linear;		
	}	
	
	// function is called when enemies are destroyed and the cash amount is transmitted as a parameter
	public IEnumerator AddCash(int cash) {
		totalCash += cash; // value increase as enemies destroyed
		
		// A call made while counting only raises totalCash, and the running loop reads totalCash
		// each pass, so it carries on to the new total.
		if(!counting) { // starting counting the cash
			counting = true; // counting variable is set true
		
			// Counts from the last shown value up to the total, both included, so adding 50 to 100
			// shows 100 through 150.
			for(int count = cashCounter ; count <= totalCash ; count++) { // loop will break when limit reach
				// Each wait lasts at least one frame, so at 60 fps the display rises about 60 per
				// second.
				yield return new WaitForSeconds(.005f); // set value of waitforseconds
								
				// Changes the of color of the text
				guiText.material.color = new Color(1,0,0);
				guiText.text = string.Empty + count; // guiText displays increasing bouty value each time				
				
				if(count == totalCash)
					cashCounter = totalCash;
			}
			
			counting = false; // counting variable is set false
		}
    }
	
	// function is called when new tab is desired to be open and counter is continued from where it was stopped
	public void GetCash() {		
		totalCash = LocalGameObject.cashAmount; // assign totalcash variable with the cash amount 
		guiText.text = string.Empty + totalCash; // guiText displays the current cash amount
		cashCounter = totalCash; // counter continues from the current cash amount
	}
	
	// function returns total cash amount
	public int CashAmount () {
		return totalCash;
	}	
}
