using UnityEngine;

/// <summary>
/// script to automatically change gui area to best aspect ratio with the screen e.g. ipad
/// </summary>
#pragma warning disable 0219
#pragma warning disable 0168
#pragma warning disable 0162
#pragma warning disable 0649
 
[System.Serializable]
public class MakeItBig : MonoBehaviour {

	public Font iPadFont;
	
	public void Awake() {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
 
        // Sizes are authored for 480x320; on 960x640 every inset and offset is doubled.
        float scaleWidth = screenWidth / 480f;
        float scaleHeight = screenHeight / 320f;
        //Make GUITextures big enough
        
        foreach (GUITexture child in gameObject.GetComponentsInChildren(typeof(GUITexture), true)){
            child.pixelInset = new Rect(child.pixelInset.x * scaleWidth, child.pixelInset.y * scaleHeight, child.pixelInset.width * scaleWidth, child.pixelInset.height * scaleHeight);
        }
	    
        foreach (GUIText child in gameObject.GetComponentsInChildren(typeof(GUIText), true)){
			child.pixelOffset = new Vector2(child.pixelOffset.x * scaleWidth, child.pixelOffset.y * scaleHeight);
			// Screens at least twice as wide as 480 px (960 or more) switch to the larger font.
			if(scaleWidth >= 2){
				child.font = iPadFont;
			}
		}	
	}
}
