/*
 * A crashing helicopter wreck. Awake picks one of two routes, sets a random pitch, and starts
 * RotateHeli. RotateHeli turns and moves the wreck with iTween, waits the route's delay, plays a
 * crash sound through lgObject's audio source unless Sound.mute is set, then destroys itself and
 * leaves an explosion. GetPosition must run before the coroutine starts, because the move target
 * and the delay are read from it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DeadHeli : MonoBehaviour
{
    private Vector3 requiredRotation;
    
    public int randValue;
    private Vector3 reqPos;
    private int timeGap;
    private int movingSpeed;

    public virtual void Awake()
    {
        // Integer Range excludes its maximum, so this is 1 or 2 and GetPosition always matches one
        // of its branches.
        randValue = UnityEngine.Random.Range(1, 3);
        GetPosition();
        
        requiredRotation.x = UnityEngine.Random.Range(0, 45);
        requiredRotation.y = -1260;
        
        StartCoroutine(RotateHeli());
    }

    public virtual void GetPosition()
    {
        if (randValue == 1)
        {
            reqPos.x = 50;
            reqPos.y = 0;
            reqPos.z = 110;
            timeGap = 2;
            movingSpeed = 10;
        }
        else if (randValue == 2)
        {
            reqPos.x = -10;
            reqPos.y = 0;
            reqPos.z = 90;
            timeGap = 1;
        }
    }

    public AudioClip destSound;
    public ParticleEmitter explosion;
    public GameObject lgObject;

    public virtual IEnumerator RotateHeli()
    {       
        iTween.RotateTo(this.transform.gameObject, new Hashtable { { "rotation", requiredRotation }, { "speed", 70 } });
        // The target and the delay come from the route GetPosition picked.
        iTween.MoveTo(gameObject, new Hashtable { { "x", reqPos.x }, { "y", reqPos.y }, { "z", reqPos.z }, { "speed", 10 } });
        
        yield return new WaitForSeconds(timeGap);
        
        if (destSound && !Sound.mute)
	        lgObject.audio.PlayOneShot(destSound);
        Destroy(gameObject);
        if(explosion)
        {
        	ParticleEmitter exp = (ParticleEmitter)Instantiate(explosion, transform.position, Quaternion.identity);
        }
    }

    public virtual void Main()
    {
    }
}
