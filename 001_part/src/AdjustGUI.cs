/*
 * Rescales GUI textures and texts laid out for a 480x320 screen to the actual screen size when the
 * object wakes. Each texture's pixel inset and each text's pixel offset is multiplied by the width
 * and height ratios. Texts get one of two fonts depending on whether the screen is wider than 480.
 * The ratios stay in static fields for other code to read.
 */
using UnityEngine;

[System.Serializable]
public class AdjustGUI : MonoBehaviour {
	public GUITexture[] TextureArray;
	public GUIText[] NumberTextArray1;
	public GUIText[] StringTextArray2;
	
	public Font numberFont1;
	public Font numberFont2;
	public Font stringFont1;
	public Font stringFont2;
	[System.NonSerialized]
	public static float wmult;
	[System.NonSerialized]
	public static float hmult;
	
	public virtual void Awake (){
		
		// At 960x640 both ratios are 2, doubling every inset and offset; at 480x320 both are 1 and
		// nothing moves.
		wmult = Screen.width/ 480.0f;
		hmult = Screen.height/ 320.0f;
		
		for(var a=0;a<TextureArray.Length ;a++){
			Rect inset = TextureArray[a].pixelInset;
			inset.x = inset.x * wmult ;
			inset.y = inset.y * hmult;
			inset.width = inset.width * wmult; 
			inset.height = inset.height * hmult; 
			TextureArray[a].pixelInset = inset;
		}
		TextureArray=null;
		
		
		
		for(var i=0;i<NumberTextArray1.Length ;i++){
			Vector2 offset = NumberTextArray1[i].pixelOffset;
			offset.x  = offset.x * wmult ;
			offset.y  = offset.y * hmult;
			NumberTextArray1[i].pixelOffset = offset;
			// Only a ratio above 1 picks the first font, so a screen exactly 480 wide gets the
			// second.
			if(wmult>1)
				NumberTextArray1[i].font = numberFont1;
			else
				NumberTextArray1[i].font = numberFont2;
		}
		NumberTextArray1=null;
		
		
		
		for(var j=0;j<StringTextArray2.Length ;j++){
			Vector2 offset = StringTextArray2[j].pixelOffset;
			offset.x= offset.x * wmult ;
			offset.y= offset.y * hmult;
			StringTextArray2[j].pixelOffset = offset;
			if(wmult>1)
				StringTextArray2[j].font = stringFont1;
			else
				StringTextArray2[j].font = stringFont2;
		}
		StringTextArray2=null;
		
	}

	public virtual void Main (){
	}

}
