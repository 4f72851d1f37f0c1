/*
 * Clears settled debris. After `stationaryTime` seconds below 0.1 speed, the object becomes a
 * kinematic trigger and sinks 2 units/s until `timeActive` passes `removeTime`. With the defaults,
 * that is 4 s still and then 6 s sinking, about 12 units down.
 */
using UnityEngine;

[System.Serializable]
public class Debris : MonoBehaviour {
    public float stationaryTime = 4;
    public float removeTime = 6;
    private float timeActive;
    private bool removeSequence;

    public virtual void Start () {
    }

    public virtual void Update () {
        if (removeSequence) {
            transform.position = transform.position + (Vector3.down * Time.deltaTime * 2);
            timeActive += Time.deltaTime;
            if (timeActive > removeTime) {
                Destroy(gameObject);
            }
        } else {
            // Any movement restarts the still timer.
            if (rigidbody.velocity.magnitude< 0.1f) {
                timeActive += Time.deltaTime;
            } else {
                timeActive = 0;
            }
            if (timeActive > stationaryTime) {
                // The counter is reset so that `removeTime` measures the sinking phase alone.
                timeActive = 0;
                removeSequence = true;
                (GetComponent(typeof(Collider)) as Collider).isTrigger = true;
                (GetComponent(typeof(Rigidbody)) as Rigidbody).isKinematic = true;
            }
        }
    }
}
