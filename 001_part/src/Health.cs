/*
 * Keeps a vehicle's hit points. ApplyDamage first broadcasts the damage to child CalculateHealth
 * receivers and then subtracts it. Update flags the HeliReach or VehicleMove script for
 * destruction, chosen by tag, on every frame that health is zero or less.
 */
using System;
using UnityEngine;

[Serializable]
public class Health : MonoBehaviour
{
    public int health = 200;
    public bool visible;
    

    public virtual void Start()
    {
        transform.gameObject.SetActive(true);
        BroadcastMessage("ShowHide", false, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void DestroyDirect()
    {
        health = 0;
    }

    public virtual void ApplyDamage(float damage)
    {
        BroadcastMessage("CalculateHealth", damage, SendMessageOptions.DontRequireReceiver);
        // The result is truncated toward zero, so 200 - 2.5 gives 197.
        health = (int)(health - damage);
    }
	// if the health of the vehicle is reduced to zero, stop movement
    public virtual void Update()
    {
        if(health <= 0)
        {
        	if(transform.tag == "Helicopter")
                {
        		HeliReach tempHeliReachScript = (HeliReach)transform.GetComponent("HeliReach");
        		tempHeliReachScript.destroy = true;
        	}
        	
        	else
        	{
        		VehicleMove tempVehicleMoveScript = (VehicleMove)transform.GetComponent("VehicleMove");
        		tempVehicleMoveScript.destroy = true;
        	}
        }
    }
    
    public virtual void Visibility(bool flag)
    {
        // Unlike Start, this logs an error if no child has ShowHide.
        BroadcastMessage("ShowHide", flag, SendMessageOptions.RequireReceiver);
        visible = flag;        
    }

    public virtual void Main()
    {
    }
}
