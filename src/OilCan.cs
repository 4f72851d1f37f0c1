/*
 * Turns a depleted Effectable into a timed explosion: once health is no longer positive the can
 * stays ignited, and after timeBeforeExplode seconds it plays its sound if one is set, triggers
 * the sibling Explosive and destroys itself.
 */
using System;

public class OilCan : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioClip OilCanExplodeSound;
    public float timeBeforeExplode;
    private float timeIgnited = 0f;
    public Boolean ignited = false;

    public OilCan ()
    {
        timeBeforeExplode = 3.5f;
    }

    public void Update ()
    {
        // Ignition latches; later health changes do not clear it.
        if (!(((Effectable) this.GetComponent (typeof(Effectable))).health > 0))
            this.ignited = true;
        if (this.ignited) {
            timeIgnited += UnityEngine.Time.deltaTime;
            if (timeIgnited >= timeBeforeExplode) {
                DoDeath ();
                UnityEngine.Object.Destroy (this.gameObject);
            }
        }
    }

    public void DoDeath ()
    {
        if (OilCanExplodeSound != null) {
            // Adds an AudioSource on demand so the clip can play without one set up beforehand.
            if (this.GetComponent (typeof(UnityEngine.AudioSource)) == null)
                this.gameObject.AddComponent (typeof(UnityEngine.AudioSource));
            ((UnityEngine.AudioSource) this.GetComponent (typeof(UnityEngine.AudioSource))).PlayOneShot (OilCanExplodeSound);
        }
        ((Explosive) this.GetComponent (typeof(Explosive))).Explode ();
    }
}
