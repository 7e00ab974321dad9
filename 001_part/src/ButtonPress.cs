/*
 * Gives a GUI texture button a pressed look by shrinking it about its centre while held. Start
 * records the original inset and a 5.5% shrink amount, so it must run before any mouse event.
 * Mouse exit or release restores the saved inset and texture.
 */
using UnityEngine;

[System.Serializable]
public class ButtonPress : MonoBehaviour {
	Texture2D normalTexture;
	float ConstantPercentage= 5.5f;
	float height;
	float width;
	
	float ActualHeight;
	float ActualWidth;
	float ActualX;
	float ActualY;
	
	public virtual void Awake (){
		
		
	}

	//To initialize the deafult position and 5.5%of width or height to be increased in button pressed
	public virtual void Start(){
		normalTexture = guiTexture .texture as Texture2D;
		
		ActualHeight= guiTexture.pixelInset .height ;
		ActualWidth= guiTexture .pixelInset.width ;		
		
		// For a 100 px high inset this stores 5.5, so a press leaves it 94.5 px high.
		height= guiTexture .pixelInset .height *ConstantPercentage/100;
		width= guiTexture . pixelInset.width *ConstantPercentage/100 ;
		
		ActualX=guiTexture .pixelInset.x ;
		ActualY=guiTexture.pixelInset .y ;
	}

	public virtual void OnMouseExit (){
		guiTexture .texture =normalTexture ;

		Rect inset = guiTexture.pixelInset;
		inset.height=ActualHeight;
		inset.width=ActualWidth ;
		inset.x=ActualX;
		inset.y=ActualY ;
		guiTexture.pixelInset = inset;
	}
	
	/// <summary>
	/// Subtracts from the current inset rather than the saved size, then re-centres against the
	/// saved origin.
	/// </summary>
	public virtual void OnMouseDown (){
		Rect inset = guiTexture.pixelInset;
		inset.height= inset.height - height ;
		inset.width= inset.width - width ;

		// With width 100 shrunk to 94.5, x moves right by 2.75, keeping the centre fixed.
		inset.x=ActualX +(ActualWidth -inset.width )/2;
		inset.y=ActualY +(ActualHeight -inset.height)/2 ;
		guiTexture.pixelInset = inset;

	}

	public virtual void OnMouseUpAsButton (){
		guiTexture .texture =normalTexture ;
		
		Rect inset = guiTexture.pixelInset;
		inset.height=ActualHeight;
		inset.width=ActualWidth ;
		inset.x=ActualX;
		inset.y=ActualY ;
		guiTexture.pixelInset = inset;
	}

	public virtual void Main (){
	}

}
