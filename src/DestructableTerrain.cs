/*
 * Removes this terrain piece and spawns its corpse at the same position once the required
 * Effectable's health is no longer positive; collisions wear that health down.
 */
using System;

[UnityEngine.RequireComponent (typeof(Effectable))]
public class DestructableTerrain : UnityEngine.MonoBehaviour
{
    public DestroyedTerrain corpse;

    public DestructableTerrain ()
    {
    }

    public void Start ()
    {
    }

    public void Update ()
    {
        if (!(((Effectable) this.GetComponent (typeof(Effectable))).health > 0)) {
            UnityEngine.Object.Destroy (this.gameObject);
            UnityEngine.Object.Instantiate (corpse, this.transform.position, UnityEngine.Quaternion.identity);
        }
    }

    public void OnCollisionEnter (UnityEngine.Collision collision)
    {
        // Damage grows with the square of the summed impact force: a magnitude of 20 costs 400 /
        // 40 = 10 health.
        float damage = UnityEngine.Mathf.Pow (collision.impactForceSum.magnitude, 2) / 40f;
        ((Effectable) this.GetComponent (typeof(Effectable))).health -= damage;
    }

    public void OnApplicationQuit ()
    {
    }
}
