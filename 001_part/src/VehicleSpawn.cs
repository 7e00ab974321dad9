/*
 * Spawns police vehicles to replace destroyed ones at this spawn point. Awake collects the prefab
 * vehicles under policeVehicleStore and enables VehicleMove on the vehicles already placed as
 * children. VehicleMove.DestroyVehicle raises the static counter and deaths and stores the wreck's
 * position with SetVehiclePosition. Update then spends counter by cloning a random stored vehicle
 * on odd whole seconds, and the new vehicle's Start reads that position back through
 * GetVehiclePosition to drive there.
 */
using UnityEngine;

[System.Serializable]
public class VehicleSpawn : MonoBehaviour
{
    private Vector3 setPosition;
    static public Vector3 spawnPosition;
    static public int counter;
    static public int deaths;
    private int spawns = 4;
    private  int timeInterval;
    private  int savedTime;
    private VehicleMove vehicleMoveScript;
    private Transform vehicle;
    public GameObject lgObject;
    private LocalGameObject lgObjectScript;
    public Transform policeVehicleStore;
    private Transform[] policeVehicle;
    private int  vehicles;
    private int  children;
    private int i;
    static public bool levelCompleted;
    private Transform spawnCar;

    // Check for children and enable first vehicle move script 
    public virtual void  Awake() {
        // Static counters persist across scene loads, so counter, deaths and levelCompleted are
        // reset on each Awake.
        counter = 0;
        deaths = 0;
        levelCompleted = false;

        vehicles = policeVehicleStore.childCount;

        policeVehicle = new Transform[vehicles];

        for (i = 0; i < vehicles; i++) {
            policeVehicle[i] = policeVehicleStore.GetChild(i);
        }

        children = transform.childCount;
        VehicleMove script = null;
        for (i = 0; i < children; i++) {
            script = transform.GetChild(i).GetComponent("VehicleMove") as VehicleMove;
            script.enabled = true;
        }
    }

    // Store the postition of the spawm point and tell the first vehicle it doesnt need to spawn
    public virtual void  Start() {
        // VehicleMove reads this static position to pick which way a spawned vehicle first turns
        // and the z it drives along.
        spawnPosition = transform.position;
        i = 0;
        if (lgObject) {
            lgObjectScript = (LocalGameObject)lgObject.GetComponent("LocalGameObject");
        }
    }

    // If there are no child vehicles disable the gameobject
    public virtual void  Update() {
        timeInterval = (int)Time.time;
        var spawnInvert = timeInterval % 2;

        if (counter > 0 && spawnInvert != 0) {
            // Once deaths exceed the fixed allowance of 4, pending requests are drained one per
            // frame during odd seconds instead of spawning.
            if (deaths <= spawns) {
                var vehicleSelect = Random.Range(0, vehicles);
                spawnCar = policeVehicle[vehicleSelect];
                Spawn(timeInterval);
            } else {
                counter--;
            }
        }
        // With 3 placed vehicles this is reached at 7 deaths, which is 4 spawns plus 3.
        if (deaths == spawns + children) {
        lgObjectScript.noMoreVehi = true;
        }
        // SpawnHeli also reads this static flag and deactivates itself on it.
        if (levelCompleted) {
            gameObject.SetActive(false);
        }
    }

    public virtual void  Spawn(object timeInterval) {
        // savedTime keeps the last whole second that spawned, so all frames within, say, second 9
        // yield only one vehicle.
        if (!object.Equals(timeInterval, savedTime)) {
            vehicle = (Transform)Instantiate(spawnCar, transform.position, Quaternion.Euler(0, 180, 0));
            vehicleMoveScript = (VehicleMove)vehicle.GetComponent("VehicleMove");
            vehicle.parent = transform;
            vehicleMoveScript.enabled = true;
            vehicleMoveScript.spawnedVehicle = true;
            vehicleMoveScript.UpdateArray();
            vehicleMoveScript.stage = 0;
            counter--;
            savedTime = (int)timeInterval;
        }
    }

    public virtual void  SetVehiclePosition(Vector3 newPosition) {
        setPosition = newPosition;
    }

    public virtual Vector3  GetVehiclePosition() {
        return setPosition;
    }
}
