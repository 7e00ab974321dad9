using UnityEngine;

public class LevelWork : MonoBehaviour {
	
	private int level;
	private Transform trParent; // store parent transform
	private int levelPrice; // store current level price
	string trName; // string to store the current transform name
	
	// Use this for initialization
	public void Awake () {
		level = Application.loadedLevel; // assigns current level
		trParent = transform.parent; // assign parent from transform
		trName = transform.name; // get name of transform
	}
	
	// Start function
	public void Start () {			
	}	
	
	// gu function - when gu is enabled the this function is called
	public void OnEnable () {
		if(trParent.name == "GameOver") {
			if(trName == "CurrentLevelPrice") 
			{
				// Shows 100 per level after the first, so scene 3 shows $ 200, while other
				// GameOver texts show $ 0.
				levelPrice = (level-1) * 100; // get level price according to level
				guiText.text = "$ " + levelPrice; // display level price
			}			
			else
				guiText.text = "$ 0";
		}
		else if(trParent.name == "TopScoreBar") // check the tansform partent
			guiText.text = string.Empty + level; // display current level as top score
	}
}
