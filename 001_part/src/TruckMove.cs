using UnityEngine;
using System.Collections;

[System.Serializable]
public class TruckMove : MonoBehaviour
{
    private Vector3 actualPosition;
    public Transform tyre1;
    public Transform tyre2;
    public Transform tyre3;
    public Transform tyre4;
    private int rotateSpeed;
    private GameObject truckHealth;
    private int xValue;
    private int zValue;
    private int xRand;
    private int zRand;
    private AudioSource lgObAudio;
    public AudioClip sound;
    public ParticleEmitter burnTruck;
    private bool burnEnable;

    // Store the vehicle's position on start
    public virtual void  Awake() {
        actualPosition = transform.position;
    }
    
    public virtual IEnumerator Start()
    {
        // Access the mobile level scale and set the rotate speed 
        Time.timeScale = 1;
        // Tyre spin in degrees per second follows the road speed, e.g. 0.5 gives 20.
        rotateSpeed = (int)(RunningRoad.roadSpeed * 40);
        
        // Store the LocalGameObject using the truck audio component
        lgObAudio = LocalGameObject.lgAudio;
         
        // Play the vehicle audio
        if (sound && lgObAudio) {
            lgObAudio.clip = sound;
            lgObAudio.Play();
            lgObAudio.loop = true;
        }
        if (Application.loadedLevel > 0) {
            truckHealth = LocalGameObject.playerHealth.gameObject;       
        }
        // Movement targets lie between the start position and 15 units less on x, 10 less on z.
        xValue = (int)(actualPosition.x - 15);
        zValue = (int)(actualPosition.z - 10);  
        // The first scene (index 0) starts moving at once and has no player health to look up;
        // later scenes wait 5 s before driving.
        if (Application.loadedLevel > 0) {
            yield return new WaitForSeconds(5);
        }
        // Start the truck movement
        StartCoroutine(Moving());
    }
    
    public virtual IEnumerator Moving()
    {
        while(true)
        {
            // Set random x,z vectors - to be used to move the vehicle
            yield return new WaitForSeconds(1);
            RandValues();
            // Each MoveTo lasts 10 s but a new one starts after 1 or 2 s, so the tweens overlap
            // and the truck keeps drifting.
            iTween.MoveTo(transform.gameObject, new Vector3 (xRand,actualPosition.y,zRand), 10);
            yield return new WaitForSeconds(2);
            RandValues();
            iTween.MoveTo(transform.gameObject, new Vector3 (xRand,actualPosition.y,zRand), 10);
            yield return new WaitForSeconds(2);
            RandValues();
            iTween.MoveTo(transform.gameObject, new Vector3 (xRand,actualPosition.y,zRand), 10);
        } 
    }

    // Random x,z value generator
    public virtual void  RandValues() {
        // The float Range with min above max still picks between the two; the cast truncates to a
        // whole unit.
        xRand = (int)Random.Range(actualPosition.x, xValue);
        zRand = (int)Random.Range(actualPosition.z, zValue);
    }

    // Send the damage to the player health
    public virtual void  Health(float damage) {
        // RequireReceiver raises an error if nothing up the hierarchy has ApplyDamage; truckHealth
        // is only set when the scene index is above 0.
        truckHealth.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.RequireReceiver);
    }

    public virtual void  StartBurning() {
        burnEnable = true;
    }
    
    // Update is called once per frame
    public virtual void  Update() { 
        // Move the wheels
        tyre1.Rotate (Vector3.right*Time.deltaTime*rotateSpeed);
        tyre2.Rotate (Vector3.right*Time.deltaTime*rotateSpeed);
        tyre3.Rotate (Vector3.right*Time.deltaTime*rotateSpeed);
        tyre4.Rotate (Vector3.right*Time.deltaTime*rotateSpeed);
        if (burnEnable) {
            // Emission is switched on once and never switched off here.
            if (!burnTruck.emit) {
                burnTruck.emit = true;
            }
        }   
    }
}
