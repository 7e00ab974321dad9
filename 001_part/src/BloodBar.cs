using UnityEngine;

public class BloodBar : MonoBehaviour {
	
	/// <summary>
	/// The bar stays hidden until ShowHide(true) is called.
	/// </summary>
	public void Start () {		
		transform.renderer.enabled = false;	
	}		

	// shows or hide the renderer if called
	public void ShowHide (bool flag) {
		if(flag)
			transform.renderer.enabled = true;
		else
			transform.renderer.enabled = false;
	}
}
