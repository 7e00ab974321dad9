/*
 * Draws the truck's health as a GUITexture bar that is 130 pixels wide at a 480-pixel-wide screen
 * and scales with screen width. CalculateHealth shrinks it in proportion to each hit that
 * TruckHealth broadcasts.
 */
using UnityEngine;

[System.Serializable]
public class TruckHealthBar : MonoBehaviour
{
    public bool reset;
    public bool increase;
    public int health;
    static public float guiHealth;
    static public float healthCount;
    public float w_multi= 1;
    public float damageRate;
    public float decreaseHealth;

    public virtual void  Start() {
        var screenWidth = Screen.width;
        var screenHeight = Screen.height;
        // On a 960-pixel-wide screen w_multi is 2, so the full bar is 260 pixels wide.
        w_multi = screenWidth/480f;
        TruckHealth healthScript = (TruckHealth)transform.parent.GetComponent("TruckHealth");

        healthCount = TruckHealth.health;
        var scaleBarWidth = TruckHealth.health/healthCount*130*w_multi;
        var iTex = guiTexture.pixelInset;
        guiTexture.pixelInset = iTex = new Rect(iTex.x,iTex.y,scaleBarWidth,iTex.height);
        guiHealth = guiTexture.pixelInset.width;

        if (reset) {
            ResizeHealthBar(health);
            reset = false;
        } else if (increase) {
            ResizeHealthBar(health);
            increase = false;
        }
    }

    public virtual void  ResizeHealthBar(float health) {
        // This adds width on top of the current bar: with healthCount 100, health 20 and w_multi 2
        // it grows by 52 pixels.
        var barInc = guiTexture.pixelInset.width + health / healthCount * 130 * w_multi;
        var iTex = guiTexture.pixelInset;
        guiTexture.pixelInset = iTex = new Rect(iTex.x,iTex.y,barInc,iTex.height);
    }

    public virtual void  CalculateHealth(float damage) {      
        damageRate = damage/healthCount;
        // guiHealth is the full width from Start, so each hit removes a share of the full bar; a
        // 25 damage hit on 100 health with a 260-pixel bar removes 65 pixels.
        decreaseHealth = guiHealth*damageRate;
            
        // The last hit leaves the bar empty rather than at a negative width.
        if (guiTexture.pixelInset.width >= 0) {
            var barDec = Mathf.Max(0, guiTexture.pixelInset.width - decreaseHealth);
            var iTex = guiTexture.pixelInset;
            guiTexture.pixelInset = iTex = new Rect(iTex.x,iTex.y,barDec,iTex.height);  
        }
    }
}
