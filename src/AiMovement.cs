/*
 * Walks an object over the ground using a downward sphere cast ("legs") from the spot it wants to
 * move to. When ground lies within `legsLength`, the object snaps to that height above it and
 * turns kinematic. Otherwise physics is left in charge. `upVec` is set in Start, so movement calls
 * must come after Start.
 */
using UnityEngine;

[System.Serializable]
public class AiMovement : MonoBehaviour {
    public Vector3 upVec;
    public bool isStanding;
    public float legsRadius = 0.05f;
    public float legsLength = 10;
    public float moveSpeed = 0.2f;
    

    public virtual void Start() {
        // Up is the opposite of gravity, e.g. (0,-9.81,0) gives (0,1,0).
        upVec = -Physics.gravity.normalized;
    }
    public virtual void FixedUpdate() {
    }

    public virtual void MoveInDirection(Vector3 direction) {
        // Strips the up component and fixes the step length at `moveSpeed`. A direction straight
        // along `upVec` gives a zero step.
        Vector3 directionalVec = Vector3.Exclude(upVec, direction).normalized * moveSpeed;
        Grip(directionalVec);
    }

    public virtual void Grip(Vector3 offset) {
        int hitCount = 0;
        RaycastHit[] arr = Physics.SphereCastAll(transform.position + offset, legsRadius, -upVec.normalized, legsLength);
        Debug.DrawLine(transform.position + offset, transform.position + offset + (-upVec.normalized * legsLength), Color.blue);
        RaycastHit hit = default(RaycastHit);
        // `range` shrinks to each accepted hit, so the loop keeps the nearest hit that is not this
        // object and has a nonzero distance.
        float range = legsLength + legsRadius;
        int i;
        for(i = 0; i < arr.Length; ++i) {
            RaycastHit h = arr[i];
            Debug.DrawLine(transform.position, h.point, Color.white, 10f);
            if (h.distance < range 
                && h.distance != 0) 
            {
                if (h.transform.gameObject != gameObject) {
                    range = h.distance;
                    hit = h;
                    ++hitCount;
                }
            }
        }
        Vector3 travelVector;
        if (hitCount > 0) {
            // Near ground puts the object exactly `legsLength` above the hit point along `upVec`,
            // with physics off so gravity can't pull it down.
            if (hit.distance < legsLength) {
                rigidbody.isKinematic = true;
                travelVector = (hit.point + (upVec * legsLength)) - transform.position;
            } else {
                rigidbody.isKinematic = false;
                travelVector = offset;
            }
            transform.position += travelVector;
        } else
            rigidbody.isKinematic = false;
    }


}
