using UnityEngine;

public class ToLoadScene : MonoBehaviour {
	
	public string str;	
		
	// on mouse down function - this function is called when mouse is pressed
	public void OnMouseDown () {		
		// Loads by scene name, so str must match a scene in the build.
		Application.LoadLevel(str);		
	}			
}
