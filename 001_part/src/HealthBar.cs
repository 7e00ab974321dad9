/*
 * A health bar whose z scale shrinks in proportion to each hit. Health broadcasts CalculateHealth
 * and ShowHide to it, and it reads the full health once, in Start, from the Health on its
 * grandparent.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthBar : MonoBehaviour
{
    public float actualHealth;
    public int healthCount;
    public float damageRate;
    public float decreaseHealth;

    public virtual void Start()
    {
        actualHealth = transform.localScale.z;
        Health tempHealthScript = (Health)transform.parent.parent.GetComponent("Health");
        if (tempHealthScript)
            healthCount = tempHealthScript.health;
        transform.renderer.enabled = false;
    }

    public virtual void CalculateHealth(float damage)
    {
        if (healthCount != 0)
        {
            // Damage is taken as a share of the starting health: with healthCount 200, a z scale
            // of 4 and damage 10, the rate is 0.05, the scale drops by 0.2 and the bar shifts 0.1
            // along z.
            damageRate = damage / healthCount;
            decreaseHealth = actualHealth * damageRate;
            if (transform.localScale.z >= 0)
            {
                Vector3 scale = transform.localScale;
                scale.z = transform.localScale.z - decreaseHealth;
                transform.localScale = scale;
                Vector3 position = transform.position;
                position.z = transform.position.z + (2 * damage / healthCount);
                transform.position = position;
            }
        }
    }
 
    public virtual void ShowHide(bool flag) //if true show the health bar else hide the health bar
    {
        if(flag)
            transform.renderer.enabled = true;
        else
            transform.renderer.enabled = false;
    }

    public virtual void Update()
    {
        // CalculateHealth checks the scale before subtracting, so the scale can pass below zero;
        // this clamps it back to zero.
        if(transform.localScale.z < 0)
        {
            int setZero = 0;
            Vector3 scale = transform.localScale;
            scale.z = setZero;
            transform.localScale = scale;
        }	
    }

    public virtual void Main()
    {
    }
}
