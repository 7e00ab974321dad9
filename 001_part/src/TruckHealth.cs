using UnityEngine;

[System.Serializable]
public class TruckHealth : MonoBehaviour
{
    private bool resetHealth;
    private int originalHealth= 100;
    private int savedHealth;
    private int isReset;
    private Transform root;
    static public int health= 100;
    public GameObject died;
    public Transform topScoreBar;
    public GameObject truck;
    public AudioClip destAudio;
    public  ParticleEmitter destEffect;
    private TruckMove truckMoveScript;
    private bool destEnabled;
    private bool burning;

    // Use this for initialization
    public virtual void  Awake() {
        root = transform.root;
        originalHealth = 100;
        health = originalHealth;
        truckMoveScript = truck.GetComponent("TruckMove") as TruckMove;
    }

    public virtual void  Update() {
        if (health <= 0) {
            // Invoke is queued every frame until the menu shows, so GameOver may run more than
            // once in that 1.5 s.
            if (!died.activeSelf) {
                Invoke("GameOver", 1.5f);
            }
        }
    }

    // Apply damage
    public virtual void  ApplyDamage(int  damage ) {
        // The bar shrinks by the same damage before health is reduced, so the bar and health stay
        // in step.
        BroadcastMessage("CalculateHealth", damage, SendMessageOptions.DontRequireReceiver);
        
        // Reached by SendMessageUpwards from TruckMove.Health, which passes a float; health is an
        // int, so damage arrives as a whole number.
        health -= damage;
        // The burning and destEnabled flags make the fire and the destruction sound start once,
        // however many hits follow.
        if (health <= 10) {
            if (!burning) {
                burning = true;
                truckMoveScript.StartBurning();
            }
        }
        if (health <= 0) {
            if (!destEnabled) {
                destEnabled = true;
                if (Sound.mute == false) {
                    root.audio.PlayOneShot(destAudio);
                }
            }
        }
    }
    
    //  Sets the GameOver menu active
    public virtual void  GameOver() {
        ButtonController.currentMenu = died;
        print("Game Over.....................");
        
        // Using the JC PLUGIN
        JCBridge.LaunchAdInterstitial();

        // Stops player from moving
        MouseLook mouseLookScript = null;        // Access MouseLook script     
        mouseLookScript = GameObject.Find("PlayerWeapons").GetComponent("MouseLook") as MouseLook;        // Set the MouseLook component
        mouseLookScript.enabled = false;         // Disable the MouseLook component to stop player rotation
        Sound.start = false;     // Turns off the Start button 
        died.SetActive(true);    // Sets the GameOver menu as active                      
        // Freezes the game; TruckMove.Start sets timeScale back to 1 when the level loads again.
        Time.timeScale = 0;
    }
}
