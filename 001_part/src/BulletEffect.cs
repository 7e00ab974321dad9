using UnityEngine;

[System.Serializable]
public class BulletEffect : MonoBehaviour
{
    private int destroyTime = 1;
    public float damageRate;
    public Transform sparkPrefab;
    
    public virtual void Awake() {
        // Bullets that hit nothing are removed after one second.
        Destroy(gameObject, destroyTime);
    }

    public virtual void OnCollisionEnter(Collision collision) {
        // Rotate the spark so that its up axis is the same as the contact normal
        var contact = collision.contacts[0];
        var rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
        var pos = contact.point;

        // Any hit object or parent with Health takes damageRate; others are ignored.
        contact.otherCollider.SendMessageUpwards("Health", damageRate, SendMessageOptions.DontRequireReceiver);

        Transform clone = (Transform)Instantiate(sparkPrefab, pos, rot);
        Destroy(gameObject);
    }
}
