/*
 * Component with only an empty Main method and no behavior of its own.
 */
using UnityEngine;

[System.Serializable]
public class Launch_RateUs_FirstScreen : MonoBehaviour {

	public virtual void Main (){
	}

}
