using UnityEngine;

#pragma warning disable 0219
#pragma warning disable 0168
#pragma warning disable 0162
#pragma warning disable 0649
 
/// <summary>
/// Empty component kept for scene references.
/// </summary>
[System.Serializable]
public class QuitConfirmation : MonoBehaviour {
	
	
	
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
