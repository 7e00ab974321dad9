using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class CarSpawn : MonoBehaviour
{
	private Transform carPrefab;
	private bool changeRandomValue = true;
	private bool changeCar;
	public float carSpeed;
	private int seconds;
	private int savedTime;
	
	public int spawnTime;
	public int minHidingTime;
	public int maxHidingTime;
	private bool changeHidingTime = true;
	
	private Transform car;
	private CarMove tempCarMoveScript;
	
	public GameObject onComingVehicles;
	private UnityScript.Lang.Array carArray;
	private UnityScript.Lang.Array tmpCarArray;


	
	public virtual void Start()
	{
		carArray = new UnityScript.Lang.Array();
		tmpCarArray = new UnityScript.Lang.Array(onComingVehicles.GetComponentsInChildren(typeof(Transform)));
		
		foreach (Transform j in tmpCarArray) 
		   {
		       if (j.tag == "OnComing")
		       		{
		       			carArray.Add(j);
		       		}
		   }
		
	}
	
	public virtual void Update()
	{
		//randomly allocate value to save the prefab 
		
		int saveResult = 0;
		// saveResult is reset to 0 each frame, so a new random index is picked only while
		// changeRandomValue is set; otherwise the next assignment would use index 0.
		if(changeRandomValue)
		{
			// The int overload of Random.Range excludes the upper bound, so the index stays within
			// carArray; an empty carArray gives 0 and the cast below fails.
			saveResult = UnityEngine.Random.Range(0, carArray.length);
			changeRandomValue = false;
			changeCar = true;		
		}
		
		if(changeCar)
		{
			carPrefab = (Transform)carArray[saveResult];
			changeCar = false;
		}
		
		//assign new value to spawn car
		if(changeHidingTime)
		{
			spawnTime = UnityEngine.Random.Range(minHidingTime, maxHidingTime);
			changeHidingTime = false;
		}
		
		//calculate seconds
		seconds = (int)(Time.time * 2);
		
		//calculate the required time to spawn car
		int hiding = seconds % maxHidingTime;
		if(hiding == spawnTime)
		SpawnCar(seconds);
	}
	
	//function to spawn a car
	public virtual void SpawnCar(object seconds)
	{
		//required time gap
		if(!object.Equals(seconds, savedTime))
		{
			//realize new car at the spawn point
			car = (Transform)Instantiate(carPrefab, transform.position, Quaternion.identity);
			tempCarMoveScript = (CarMove)car.GetComponent("CarMove");
			tempCarMoveScript.enabled = true;
			tempCarMoveScript.carSpeed = carSpeed;
			
			//make the spawning point a parent of the car object
			car.parent = transform;
			
		
			//set the actual time as the saved time
			savedTime = (int)seconds;
			// Clearing these flags makes the next Update pick a new prefab and a new spawn tick.
			changeRandomValue = true;
			changeHidingTime = true;
		}
	}

    public virtual void Main()
    {
    }
}
