using UnityEngine;

[System.Serializable]
public class VehicleMove : MonoBehaviour
{
    private  int xPosition;
    private  int zPosition;
    private  int xMin;
    private  int xMax;
    private  int zMin;
    private  int zMax;
    private  bool changePosition= true;
    public bool destroy;
    public GameObject  explosionPrefab;
    private Vector3 explosionPosition;
    public Transform deadReplacement;
    private Transform tyre1;
    private Transform tyre2;
    private Transform tyre3;
    private Transform tyre4;
    private int rotateSpeed;
    private int vehicleSpeed;
    private Vector3 newPosition;
    private Vector3 actualPosition;
    public bool spawnedVehicle;
    public int stage;
    public int cash= 50;
    public AudioClip sound;
    private AudioSource soundSrc;
    private GameObject accessWeaponAimScript;
    private GameObject accessSpawnPoint;
    private VehicleSpawn vehiSpawnScript;
    private bool moveForward;

    public virtual void  Awake() {
        accessWeaponAimScript = LocalGameObject.accessWeaponAim;
    }

    public virtual void  Start() {
        // Set globals
        rotateSpeed = (int)(RunningRoad.roadSpeed * 40);
        accessSpawnPoint = transform.parent.gameObject;
        vehiSpawnScript = (VehicleSpawn)accessSpawnPoint.GetComponent("VehicleSpawn");
        soundSrc = vehiSpawnScript.lgObject.audio;

        // Access the wheels
        tyre1 = transform.Find("Tyres/1");
        tyre2 = transform.Find("Tyres/2");
        tyre3 = transform.Find("Tyres/3");
        tyre4 = transform.Find("Tyres/4");


        // Placed cars start 40 units ahead on z and drive back to where they were placed; spawned
        // cars take the position their spawner stored.
        if (!spawnedVehicle) {        // Initial pm spawn
            // Store and set the positions the car initially spawns at
            actualPosition = transform.position;
            var setZ = actualPosition.z + 40;
            var iPos = transform.position;
            transform.position = iPos = new Vector3(iPos.x,iPos.y,setZ);
            moveForward = true;
        } else if (spawnedVehicle) {       // Car currently on track
            // Get the position passed from HeliReach
            newPosition = vehiSpawnScript.GetVehiclePosition();
            // Set the current position incase player attempts to shoot the car whilst its moving before a position is assigned
            actualPosition = newPosition;
            moveForward = false;
        }
        
        // Random move values to generate waypoints the car moves to
        xMin = (int)(actualPosition.x - 5);
        xMax = (int)(actualPosition.x + 5);
        zMin = (int)(actualPosition.z - 5);
        zMax = (int)(actualPosition.z + 5);
        
        // Play the vehicle audio
        if (sound) {
            soundSrc.clip = sound;
            soundSrc.Play();
            soundSrc.loop = true;
        }
    }

    public virtual void  MoveVehicle() {
        // Choose a stage - which axis the vehicle moves on and in which direction
        if (spawnedVehicle && !moveForward) {
            // Wait for stage three - the z poistion is equal to the click position
            if (transform.position.x > xPosition - 0.5f && transform.position.x < xPosition + 0.5f && transform.position.z > zPosition - 0.5f && transform.position.z < zPosition + 0.5f || stage >= 3) {
            } else {
                // Move on x axis to the initial click position
                if (transform.position.x <= xPosition - 0.5f && stage == 1) {
                    vehicleSpeed = -10;
                    transform.Translate(Time.deltaTime*vehicleSpeed, 0, 0);
                }
                else if (transform.position.x >= xPosition + 0.5f && stage == 1) {
                    vehicleSpeed = 10;
                    transform.Translate(Time.deltaTime*vehicleSpeed, 0, 0);
                }
                // Move on the z axis to the new stage/position
                if (transform.position.z >= zPosition + 0.5f && stage == 2) {
                    vehicleSpeed = -10;
                    transform.Translate(0, 0, Time.deltaTime*vehicleSpeed, Space.World);
                }
                else if (transform.position.z <= zPosition - 0.5f && stage == 2) {
                    vehicleSpeed = 10;
                    transform.Translate(0, 0, Time.deltaTime*vehicleSpeed, Space.World);
                }
            }
            // Looking for which axis should generate a poistion now
            if (stage == 1) {
                if (transform.position.x >= xPosition - 0.6f && transform.position.x <= xPosition + 0.6f) {
                    changePosition = true;
                }
            }
            if (stage == 2) {
                // The z stage hands over 8 units early instead of waiting for the 0.5-unit window.
                if (transform.position.z <= zPosition + 8) {
                    changePosition = true;
                }
            } 
            if (stage == 3 ) {
                changePosition = true;
            }
        } 
        if (!moveForward && !spawnedVehicle) {
            // Random movement
            if (transform.position.x > xPosition - 0.5f && transform.position.x < xPosition + 0.5f && transform.position.z > zPosition - 0.5f && transform.position.z < zPosition + 0.5f) {
                changePosition = true;
            } else {
                // Lerp with deltaTime eases in; the y position is forced to 0.
                transform.position = new Vector3(Mathf.Lerp(transform.position.x, xPosition, Time.deltaTime*1), 0, Mathf.Lerp(transform.position.z, zPosition, Time.deltaTime*1));             
            }
        }
    }

    public virtual void  Update() {
        // Check if the music has been muted and mute the vehicles sounds.
         if (sound && Sound.mute) {
             soundSrc.mute = true;
         } else if (sound && !Sound.mute && soundSrc.mute) {
             soundSrc.mute = false;
         }
         // Re-enable the sounds after level completed
         if (sound && soundSrc.enabled && !soundSrc.isPlaying) {
             soundSrc.Play();
         }  
         if (spawnedVehicle && !moveForward) {
            // Choose a stage - which axis the vehicle moves on and in which direction based on spawning car
            if (stage == 0 && changePosition) {
                // Spawned cars first swing 10 units sideways, away from the spawner, and line up
                // with the spawner's z.
                if (newPosition.x < VehicleSpawn.spawnPosition.x) {
                    xPosition = (int)(actualPosition.x - 10);
                } else {
                    // Car moves to the right
                    xPosition = (int)(actualPosition.x + 10);
                }
                zPosition = (int)VehicleSpawn.spawnPosition.z;
                changePosition = false;
                stage += 1;
            } else if (stage == 1 && changePosition) {
                xPosition = (int)transform.position.x;
                zPosition = (int)newPosition.z;
                changePosition = false;
                stage += 1;
            } else if (stage == 2 && changePosition) {
                xPosition = (int)newPosition.x;
                zPosition = (int)transform.position.z;
                changePosition = false;
                stage += 1;
            }
            MoveVehicle();

            // If the x, z poisitons are the same as the vehicles actual position then generate a new random path
            if (transform.position.x < newPosition.x - 0.5f || transform.position.x > newPosition.x + 0.5f || transform.position.z < newPosition.z - 0.5f || transform.position.z > newPosition.z + 0.5f) {
            } else {
                // Back to running on the track
                spawnedVehicle = false;
                actualPosition = newPosition;
                stage = 0;
            }
            if (stage == 3 && changePosition && transform.position != newPosition) {
                transform.position = Vector3.Lerp(transform.position,newPosition,Time.deltaTime);
            }
        }
        // Drives forward until z is no longer above the placed z; this assumes forward reduces z.
        if (moveForward) {
            transform.Translate(Vector3.forward*Time.deltaTime*5);
            if (transform.position.z > actualPosition.z) {
            } else {
                moveForward = false;
            }
        }
        // Move the wheels
        tyre1.Rotate (Vector3.right*Time.deltaTime*rotateSpeed);
        tyre2.Rotate (Vector3.right*Time.deltaTime*rotateSpeed);
        // Check if a back wheel has been assigned - back wheel doesnt rotate
        if (tyre3) {
            tyre3.Rotate (Vector3.right*Time.deltaTime*rotateSpeed);
        }
        if (tyre4) {
            tyre4.Rotate (Vector3.right*Time.deltaTime*rotateSpeed);
        }
    }

    public virtual void  LateUpdate() {
        if (!moveForward && !spawnedVehicle) {
            if (changePosition) {
             // Random.Range on ints excludes the max, so targets reach xMax - 1 and zMax - 1.
             xPosition = Random.Range(xMin, xMax);
             zPosition = Random.Range(zMin, zMax);
             changePosition = false;
            } 
            MoveVehicle();
        } 
        // Vehicle destroyed
        if (destroy) {
            explosionPosition = transform.position;
            explosionPosition.y = 2;
            // A car is destroyed only while no spawn is pending; otherwise the request is dropped,
            // so only one death is handled per spawn cycle.
            if (VehicleSpawn.counter != 0) {
                destroy = false;
            } else if (VehicleSpawn.counter == 0) {
                DestroyVehicle();
                soundSrc.Stop();
            }
        }
    }

    public virtual void  VehiclePosition(Vector3 setPosition) {
        newPosition = setPosition;
    }

    public virtual void  UpdateArray() {
        accessWeaponAimScript.SendMessage("Vehicle", transform.tag, SendMessageOptions.RequireReceiver);
    }

    public virtual void  DestroyVehicle() {
        VehicleSpawn vehiSpawnScript = (VehicleSpawn)accessSpawnPoint.GetComponent("VehicleSpawn");
        // Hands this car's resting position to the spawner; the next spawned car drives to it.
        vehiSpawnScript.SetVehiclePosition(actualPosition);
        // Each death queues one spawn through the static counter that VehicleSpawn.Update
        // consumes.
        VehicleSpawn.counter++;
        VehicleSpawn.deaths++;
        Transform playerCashScript = LocalGameObject.playerCash;
        playerCashScript.SendMessage("AddCash", cash, SendMessageOptions.RequireReceiver);
        if(explosionPrefab) {
            Instantiate(explosionPrefab, explosionPosition, transform.rotation);
        }
        // Destroy takes effect at frame end, so the transform is still valid for placing the dead
        // replacement.
        Destroy(transform.gameObject);

        // Spawn the dead cars
        if (deadReplacement) {
            Transform clone;
            clone = (Transform)Instantiate(deadReplacement, transform.position, transform.rotation);
            var script = clone.GetComponent("DeadVehicle") as DeadVehicle;
            script.lgObject = vehiSpawnScript.lgObject;
        }
    }
}
