using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class DeadVehicle : MonoBehaviour
{
	private int xValue;
	private int yValue;
	private int zValue;

	public ParticleEmitter explosion;
	public AudioClip destSound;

	private bool moveUp;
	/// <summary>
	/// Speed drops by 30 a second going up and grows by 30 a second going down (0.5 a frame at
	/// 60 fps), so the wreck reaches its peak at any frame rate.
	/// </summary>
	private float speed = 40; //vertical Speed
	private Vector3 actualPosition;

	private int xRot;
	private int yRot;
	private int zRot;
	
	private int i; //iteration variable
	
	public GameObject lgObject;
 
	public virtual void Awake()
	{
		i = 0;
		xRot = UnityEngine.Random.Range(- 45,45);
		yRot = UnityEngine.Random.Range(- 180,180);
		zRot = UnityEngine.Random.Range(- 180,180);
	
		actualPosition = transform.position;
		moveUp = true;
	}
 
	public virtual void Update()
	{
		//move up and decrease speed translate(upVector*speed) immediately then check
		if(transform.position.y <= actualPosition.y + 15.0f && moveUp)
	    {
			transform.Translate(Vector3.up * Time.deltaTime * speed, Space.World);
			transform.Rotate(xRot * Time.deltaTime, yRot * Time.deltaTime, zRot * Time.deltaTime, Space.World);
			speed -= 30f * Time.deltaTime;
			
			if(transform.position.y >= actualPosition.y + 15)
			{
				moveUp = false;
				speed = 0;
				// i marks that the peak was reached; OnTriggerEnter ignores platform hits before
				// that.
				i++;
			}
		}
 
		if(transform.position.y >= actualPosition.y && !moveUp)
		{
			transform.Translate(-Vector3.up * Time.deltaTime * speed, Space.World);
			transform.Rotate(xRot * Time.deltaTime, yRot * Time.deltaTime, zRot * Time.deltaTime, Space.World);
			speed += 30f * Time.deltaTime;
		}	    
	}
 
	public virtual void OnTriggerEnter(Collider hit)
	{
		// Requiring i >= 1 stops the platform the wreck starts on from destroying it at once.
		if(i >= 1 && hit.gameObject.tag == "Platform")
			StartCoroutine(DestroyVehi());
	}
	
 
	public virtual IEnumerator DestroyVehi()
	{
		if(destSound && !Sound.mute)
			lgObject.audio.PlayOneShot(destSound);
		
		if(explosion)
		{
			// The emit flag is set on the prefab asset, not the instance, and is turned off again
			// 0.05 s later.
			explosion.emit = true;
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy(gameObject);
			yield return new WaitForSeconds(0.05f);
			explosion.emit = false;
		}
		else
			Destroy(gameObject);
	}

    public virtual void Main()
    {
    }
}
