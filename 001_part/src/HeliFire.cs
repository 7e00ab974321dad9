/*
 * A helicopter gun that faces the shared target every frame and fires at most one bullet per whole
 * second. Each shot comes at an offset within that second set by fireRate, and the bullet's damage
 * is set from the helicopter's tag.
 */
using System;
using UnityEngine;

[Serializable]
public class HeliFire : MonoBehaviour
{
    private int seconds;
   	private int savedTime;
   	
   	private Transform target;
   	private int level; 
   	private float fireRate;
   	
   	public Transform bulletPrerab;
   	public Transform sparkPrefab;
   	
   	public Transform spawnPoint;
   	
   	private BulletEffect bulletScript;
   	private string trTag;
   	
   	public AudioClip fireSound;
   	private AudioSource soundSrc;

   	public virtual void Awake()
   	{
   		soundSrc = LocalGameObject.lgAudio;
   		trTag = this.transform.tag;
   		fireRate = UnityEngine.Random.Range(0.1f, 1f);
   	}


    public virtual void Start()
    {
   		target = LocalGameObject.target;
    }

    public virtual void Update()
    {
    int shootTime = (int)Time.time;
    transform.LookAt(target);
    
		// With fireRate 0.4 and Time.time 7.45, shootTime is 7 and the window runs from 7.4 to
		// 7.5, so it fires; several frames can fall inside one window.
		if(Time.time >= (shootTime + fireRate) && Time.time < (shootTime + fireRate + 0.1f))
			Shoot(shootTime);
    }
    
    
     public virtual void Shoot(int sec)
     {
     // Repeat calls in the same second are dropped, and since savedTime starts at 0, nothing fires
     // during the first second.
     if(sec != savedTime)
     	{
     	if(spawnPoint)
		     {
		     		Transform copyBullet = (Transform)Instantiate(bulletPrerab, spawnPoint.position, transform.rotation);
		     		bulletScript = (BulletEffect)copyBullet.GetComponent("BulletEffect");
		     		if(trTag == "Heli1")
		     			bulletScript.damageRate = 2;
		     		else if(trTag == "Heli2")
		     			bulletScript.damageRate = 3;	
		     		else if(trTag == "ArmyHeli")
		     			bulletScript.damageRate = 4;
		     		copyBullet.parent = transform;
		     		copyBullet.rigidbody.AddForce(transform.forward * 6000);
		     		
		     		Transform copySpark = (Transform)Instantiate(sparkPrefab, spawnPoint.position, transform.rotation);
    	     		copySpark.parent = transform;
    	     		
     		savedTime = sec;
     	}
    }
    }

    public virtual void Main()
    {
    }
}
