/*
 * Keeps helicopters coming from this spawn point. Awake gathers the prefab helicopters under
 * heliStore and enables HeliReach on the helicopters already placed as children. Update spends the
 * static counter by cloning a random stored helicopter through Spawn on odd whole seconds, until
 * heliDeaths passes the spawn allowance. It raises noMoreHeli on the LocalGameObject once deaths
 * reach that allowance plus the placed children.
 */
using UnityEngine;

[System.Serializable]
public class SpawnHeli : MonoBehaviour
{
    private Vector3 setPosition;
    static public Vector3 spawnPosition;
    static public int heliDeaths;
    static public int counter;
    private int spawns = 4;
    public GameObject lgObject;
    private LocalGameObject lgObjectScript;
    private  int timeInterval;
    private  int savedTime;
    private HeliReach heliReachScript;
    private Transform heli;
    public Transform heliStore;
    private Transform[] helicopter;
    private int helis;
    private  int children;
    private Transform spawnHeli;

    public virtual void  Awake() {
        counter = 0;
        heliDeaths = 0;
        helis = heliStore.childCount;
        helicopter = new Transform[helis];
    
        for (int i = 0; i < helis; i++) {
            helicopter[i] = heliStore.GetChild(i);
        }
        children = transform.childCount;
        // One pre-placed helicopter allows 1 spawned replacement, and any other count allows 4.
        if (children == 1) {
            spawns = 1;
        } else {
            spawns = 4;
        }
        HeliReach script = null;
        for (int i = 0; i < children; i++) {
            script = transform.GetChild(i).GetComponent("HeliReach") as HeliReach;
            script.enabled = true;
        }
    
    }

    public virtual void  Start() {
        spawnPosition = transform.position;

        if (lgObject) {
            lgObjectScript = lgObject.GetComponent("LocalGameObject") as LocalGameObject;
        }
    }

    public virtual void  Update() {
        timeInterval = (int)Time.time;
        // This is nonzero on odd seconds, so spawning happens only every other second: at
        // Time.time 7.3 the value is 7 and spawning may run, but at 8.1 it is skipped.
        var spawnInvert = timeInterval % 2;

        if (counter > 0 && spawnInvert != 0) {
            if (heliDeaths <= spawns) {
                var heliSelect = Random.Range(0, helis);
                spawnHeli = helicopter[heliSelect];
                Spawn(timeInterval);
            } else {
                // Past the allowance, each frame of an odd second drops one pending request
                // instead of spawning.
                counter--;
            }
        }
        // With one child the flag is set after 2 deaths, which is 1 spawn plus 1 child.
        if (children == 0 || heliDeaths == spawns + children) {
        lgObjectScript.noMoreHeli = true;
        }
        if (VehicleSpawn.levelCompleted) {
            gameObject.SetActive(false);
        }
    }

    public virtual void  Spawn(object timeInterval) {
        if (!object.Equals(timeInterval, savedTime)) {
            heli = (Transform)Instantiate(spawnHeli, transform.position, Quaternion.Euler(10, 180, 0));
            heliReachScript = (HeliReach)heli.GetComponent("HeliReach");
            heli.parent = transform;
            heliReachScript.enabled = true;
            heliReachScript.spawnedHeli = true;
            heliReachScript.stage = 0;
            heliReachScript.UpdateVehicleArray();
            counter--;
            savedTime = (int)timeInterval;
        }
    }

    public virtual void  SetHeliPosition(Vector3 newPosition) {
        setPosition = newPosition;
    }

    public virtual Vector3  GetHeliPosition() {
        return setPosition;
    }
}
