/*
 * Adds up unit vectors pointing away from every AiObstacle whose collider lies within
 * `avoidanceSize`. The result is not normalised, so two neighbours on the same side give length 2.
 * Its own collider contributes a zero vector.
 */
using UnityEngine;

[System.Serializable]
public class AiObstacle : MonoBehaviour {
    public float avoidanceSize;

    public virtual void Start() {
    }

    public virtual void Update() {
    }

    public virtual Vector3 CalculateAvoidance() {
        Vector3 output = Vector3.zero;
        Collider[] objs = Physics.OverlapSphere(transform.position, avoidanceSize);
        for (int i = 0; i < objs.Length; i++) {
            AiObstacle obj = objs[i].GetComponent(typeof(AiObstacle)) as AiObstacle;
            if (obj != null)
                output += (transform.position - obj.transform.position).normalized;
        }
        return output;
    }
}
