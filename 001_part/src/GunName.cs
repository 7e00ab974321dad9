/*
 * On click, sends this object's name to its parent's GunSelection, which maps it to a gun.
 */
using UnityEngine;

[System.Serializable]
public class GunName : MonoBehaviour {

	public virtual void OnMouseDown (){
		var gunSelectorScript = transform.parent.gameObject.GetComponent("GunSelection") as GunSelection;
		var gun=transform.name;
		gunSelectorScript .Gun(gun);
	}

	public virtual void Main (){
	}

}
