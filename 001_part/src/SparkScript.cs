/*
 * Destroys its object killTime seconds after waking, so the spark lasts only a moment.
 */
using UnityEngine;

[System.Serializable]
public class SparkScript : MonoBehaviour {

	public float killTime= 0.01f;

	public virtual void Awake (){
		Destroy(gameObject,killTime);
	}

	public virtual void Main (){
	}

}
