/*
 * Brings a helicopter into position, hovers it, and removes it when destroyed. Helicopters not
 * flagged spawnedHeli start 150 units further along z and fly back. Spawned ones take a slot from
 * SpawnHeli and reach it in stages: Update sets a target for each stage, and HeliMove steps toward
 * it. On arrival the gun's HeliFire is enabled, and LateUpdate picks random hover targets near the
 * slot. Setting destroy, as Health does, removes the helicopter only while SpawnHeli.counter is 0,
 * returning its slot, paying cash and leaving a wreck.
 */
using System;
using UnityEngine;

[Serializable]
public class HeliReach : MonoBehaviour
{
    public AudioClip sound;
  	private int xPosition;
    private int yPosition;
    private int zPosition;
    private int yMin;
    private int yMax;
    private int zMin;
    private int zMax;
    private bool changePosition = true;
    
    public bool destroy;
    private int heliSpeed;

    public HeliReach()
    {
        heliID = GetInstanceID();
    }
 
 	public virtual void Awake()
    {
    	// The gun stays off until the helicopter reaches its place.
    	heliFireScript = (HeliFire)heliGun.GetComponent("HeliFire");
    	heliFireScript.enabled = false;
    	accessWeaponAim = LocalGameObject.accessWeaponAim;
    	if(sound)
    		waitTime = sound.length;
    }

    public Transform fan1;
    public Transform fan2;
    public Transform heliGun;
    
    private int fanRotateSpeed = 150;
 
 	private Vector3 newPosition; //location that will be occupied by this new heli
    private Vector3 actualPosition;
    
    public bool spawnedHeli; //the first two helis will not have this variable
    public int stage;
   	public float waitTime;

   	public int cash = 200;

    private int heliID;


    private GameObject accessWeaponAim; //pointer to WeaponAim Object

	private GameObject accessSpawnPoint;
	private HeliFire heliFireScript;
	private SpawnHeli spawnHeliScript;

	private AudioSource soundSrc;
	private bool moveForward;
 	private GameObject lgObject;

 	private float savedTime;
 	private int i;

    public virtual void Start()
    {
    	accessSpawnPoint = transform.root.gameObject;
    	spawnHeliScript = (SpawnHeli)accessSpawnPoint.GetComponent("SpawnHeli");

    	lgObject = spawnHeliScript.lgObject;
    	soundSrc = lgObject.audio;

		if(!spawnedHeli)
		{
       	actualPosition = transform.position;
       	// Update then moves it back along -z at 10 units a second, so the 150 units take 15
       	// seconds.
       	float z = actualPosition.z + 150;
       	Vector3 position = transform.position;
       	position.z = z;
       	transform.position = position;
    	moveForward = true;
    	}
    	
    	else if(spawnedHeli)
    	{
    		newPosition = spawnHeliScript.GetHeliPosition();
    		actualPosition = newPosition;
    		moveForward = false;
    	}
    	// This sets a hover box of ±5: at y 20 the targets run from 15 to 24, as integer Range
    	// excludes the maximum.
    	yMin = (int)(actualPosition.y - 5);
        yMax = (int)(actualPosition.y + 5);
        zMin = (int)(actualPosition.z - 5);
        zMax = (int)(actualPosition.z + 5);
     i = 0;
    }

	public virtual void HeliMove()
	{
	if(spawnedHeli && !moveForward)
			{
		// Since && binds tighter than ||, stage < 3 only applies to the last z test.
		if(transform.position.x <= xPosition-0.5f || transform.position.x >= xPosition+0.5f || transform.position.z <= zPosition-0.5f || transform.position.z >= zPosition+0.5f && stage < 3)
			{
			if(transform.position.x <= xPosition-0.5f && stage == 1)
				{
				heliSpeed = -10;
				transform.Translate(Time.deltaTime * heliSpeed, 0 , 0);
				}			
			if(transform.position.x >= xPosition+0.5f && stage == 1)
				{
				heliSpeed = 10;
		    	transform.Translate(Time.deltaTime * heliSpeed, 0 , 0);
		    	}
		    if(transform.position.z >= zPosition+0.5f && stage == 2)
		    	{
		    	heliSpeed = -15;
		    	transform.Translate(0 , 0 , Time.deltaTime * heliSpeed, Space.World);
		    	}
		    if(transform.position.z <= zPosition-0.5f && stage == 2)
		    	{
		    	heliSpeed = 10;
		    	transform.Translate(0 , 0 , Time.deltaTime * heliSpeed, Space.World);
		    	}
			}
	    
		// Stage 1 ends within 0.6 of xPosition, and stage 2 ends once z is at most 8 above
		// zPosition. Stage 3 sets changePosition every frame, which the final lerp in Update
		// needs.
		if(stage == 1)
			
			if(transform.position.x >= xPosition-0.6f)
				if(transform.position.x <= xPosition+0.6f)
			changePosition = true;
		if(stage == 2)
			if(transform.position.z <= zPosition+8)
				
			changePosition = true;
		if(stage == 3)
			changePosition = true;
	
		}

    	if(!moveForward && !spawnedHeli)
    	{
    	// While hovering, y and z ease toward the target each frame, and once within 0.5 on both a
    	// new target is requested.
    	if(transform.position.y > yPosition-0.5f && transform.position.y < yPosition+0.5f && transform.position.z > zPosition-0.5f && transform.position.z < zPosition+0.5f)
    		{
    		changePosition = true;
    		}
		else
			transform.position = new Vector3(actualPosition.x, Mathf.Lerp(transform.position.y, yPosition, Time.deltaTime * 1), Mathf.Lerp(transform.position.z, zPosition, Time.deltaTime * 1));
		}    
	}
	
	public virtual void Update()
	{
	    if(sound && soundSrc.enabled && Time.time >= (savedTime + i * waitTime))
		    {
		    savedTime = Time.time;
		    i = 1;
		    }
	
	// Keeps the engine audio source's mute in step with the global Sound.mute.
	if(sound && Sound.mute && !soundSrc.mute)
			soundSrc.mute = true;
	else if(sound && !Sound.mute && soundSrc.mute)
			soundSrc.mute = false;
	
	
    if(spawnedHeli && !moveForward)
    {
    if(stage == 0 && changePosition)
    	{
    	// First the helicopter heads 15 units past the slot's x, on the side away from the spawn
    	// point, at the spawn point's z: a slot at x -20 with spawn x 0 gives xPosition -35.
    	if(newPosition.x < SpawnHeli.spawnPosition.x)
    		xPosition = (int)(actualPosition.x - 15);
    	else if(newPosition.x >= SpawnHeli.spawnPosition.x)
    		xPosition = (int)(actualPosition.x + 15);
    	zPosition = (int)SpawnHeli.spawnPosition.z;
    	changePosition = false;
    	stage ++;
    	}
    
    else if(stage == 1 && changePosition)
    	{
    	// Next, x is held while z goes to the slot's z; after that, z is held while x goes to the
    	// slot's x.
    	xPosition = (int)transform.position.x;
    	zPosition = (int)newPosition.z;
    	changePosition = false;
    	stage ++;
    	}
    else if(stage ==2 && changePosition)
    	{
    	xPosition = (int)newPosition.x;
  		zPosition = (int)transform.position.z;
    	changePosition = false;
    	stage ++;
    	}
    	
    HeliMove();
    
    // Within 0.5 of the slot in x and z, the entry ends: the helicopter switches to hovering there
    // and arms the gun.
    if(transform.position.x >= newPosition.x-0.5f && transform.position.x <= newPosition.x+0.5f && transform.position.z >= newPosition.z-0.5f && transform.position.z <= newPosition.z+0.5f)
    {
    	spawnedHeli = false;
    	actualPosition = newPosition;
    	heliFireScript.enabled = true;
        stage = 0;	
    }
    
    if(stage == 3 && changePosition && transform.position != newPosition)
    	transform.position = Vector3.Lerp(transform.position, newPosition, Time.deltaTime);
	}

	if(moveForward)
	{
	transform.Translate(-Vector3.forward * Time.deltaTime * 10, Space.World);

	if(transform.position.z <= actualPosition.z)
		{
		moveForward = false;
		heliFireScript.enabled = true;
		}	
	}
	
	
		fan1.Rotate(Vector3.up * Time.smoothDeltaTime * 15000);
        fan2.Rotate(-Vector3.right * Time.smoothDeltaTime * 15000);
	}
	
	
	public virtual void LateUpdate()
	{	
	if(!moveForward && !spawnedHeli)
	{
	
    	if(changePosition)
    	{
        yPosition = UnityEngine.Random.Range(yMin, yMax);
        zPosition = UnityEngine.Random.Range(zMin, zMax);
        changePosition = false;
        } 		
    	
    	HeliMove();	

	}
    	
	if(destroy)
        {
        explosionPosition = transform.position;
        explosionPosition.y = transform.position.y + 5;
        
        // Health sets destroy every frame while health is zero or less, so a cleared request is
        // made again until counter is 0.
        if (SpawnHeli.counter == 0) 
            DestroyHeli();
        else
            destroy = false;
        }

	}
	
	public virtual void HeliPosition(Vector3 setPosition)
	{
		newPosition = setPosition;
	}
	
	public virtual void UpdateVehicleArray()
	{
		accessWeaponAim.SendMessage("Vehicle", transform.tag, SendMessageOptions.RequireReceiver);
	}
	
	
	public ParticleEmitter explosionPrefab;

	public Transform deadReplacement;
	public Vector3 explosionPosition;

	public virtual void DestroyHeli()
	{
		// The slot goes back to SpawnHeli for reuse, and counter rises so other helicopters wait.
		spawnHeliScript.SetHeliPosition(actualPosition);
    	SpawnHeli.counter++;
    	SpawnHeli.heliDeaths++;
    	
    	GameObject playerCash = GameObject.Find("PlayerCash");
    	playerCash.SendMessage("AddCash", cash, SendMessageOptions.RequireReceiver);
    	
    	if(explosionPrefab)
    	Instantiate(explosionPrefab, explosionPosition, transform.rotation);
    	// Destroy takes effect at the end of the frame, so transform can still be read below.
    	Destroy(gameObject);

    	
	    if(deadReplacement)
	    	{
   		 	Transform copyHeli = (Transform)Instantiate(deadReplacement, transform.position, transform.rotation);
			DeadHeli script = copyHeli.GetComponent("DeadHeli") as DeadHeli;
			// The wreck plays its crash sound through this audio object.
			script.lgObject = lgObject;
			}
	}

    public virtual void Main()
    {
    }
}
