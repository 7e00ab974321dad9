/*
 * Hovers a helicopter. Start records its position and the upper bounds, then the Moving coroutine
 * loops forever, waiting and sending the helicopter with iTween to a random point at its original
 * x. Update spins both rotors and, once destroy is set, turns on HeliReach and passes destroy to
 * it.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class HeliMove : MonoBehaviour
{
    public virtual IEnumerator Moving()
    {
        for (;;)
        {
            // The first wait uses the initial 1 second; after that RandValues sets 3 or 4, since
            // integer Range excludes 5.
            yield return new WaitForSeconds(waitingTime);
            RandValues();
            // Each leg of the move is given 10 seconds.
            iTween.MoveTo(transform.gameObject, new Vector3(actualPosition.x, yRand, zRand), 10);

            yield return new WaitForSeconds(waitingTime);
            RandValues();
            iTween.MoveTo(transform.gameObject, new Vector3(actualPosition.x, yRand, zRand), 10);
            
            yield return new WaitForSeconds(waitingTime);
            RandValues();
            iTween.MoveTo(transform.gameObject, new Vector3(actualPosition.x, yRand, zRand), 10);
        }
    }

    private Vector3 actualPosition;

    private int waitingTime = 1;
    private int yValue;
    private int zValue;
    private int yRand;
    private int zRand;

    public virtual void RandValues()
    {
        // A float Range followed by truncation: starting at y 20 gives a value from 20 to 30, cut
        // to a whole number.
        yRand = (int)UnityEngine.Random.Range(actualPosition.y, yValue);
        zRand = (int)UnityEngine.Random.Range(actualPosition.z - 10, zValue);
        waitingTime = UnityEngine.Random.Range(3, 5);
    }

    public Transform fan1;
    public Transform fan2;
    public Transform heliGun;
    public bool destroy;

    private int rotateSpeed = 150;

    private HeliReach tempHeliReachScript;
    private HeliFire tempHeliFireScript;

    // Hovers from where it stands up to 10 units higher and 10 units either way along z.
    public virtual void Start()
    {
        actualPosition = transform.position;
        yValue = (int)(actualPosition.y + 10);
        zValue = (int)(actualPosition.z + 10);
        StartCoroutine(Moving());
    }

    public virtual void Update()
    {
        fan1.Rotate(Vector3.up * Time.smoothDeltaTime * 15000);
        fan2.Rotate(-Vector3.right * Time.smoothDeltaTime * 15000);
        
        if (destroy)
        {
            tempHeliReachScript.enabled = true;
            tempHeliReachScript.destroy = true;
        }
    }

    public virtual void Main()
    {
    }
}
