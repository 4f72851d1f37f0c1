/*
 * Runs an ignition timer: when Effectable health is no longer positive the pipes ignite and start
 * emitting particles, and after timeBeforeExplode seconds, 3.5 by default, they explode through
 * the sibling Explosive, spawn deadPipes at the same pose and destroy themselves.
 */
using System;

public class Pipes : UnityEngine.MonoBehaviour
{
    public float timeBeforeExplode;
    private float timeIgnited = 0f;
    private Boolean ignited = false;
    public UnityEngine.Transform deadPipes;
    public UnityEngine.ParticleSystem particles;

    public Pipes ()
    {
        timeBeforeExplode = 3.5f;
    }

    public void Update ()
    {
        if (!(((Effectable) this.GetComponent (typeof(Effectable))).health > 0))
            this.ignited = true;
        if (this.ignited) {
            particles.enableEmission = true;
            timeIgnited += UnityEngine.Time.deltaTime;
            if (timeIgnited >= timeBeforeExplode) {
                DoDeath ();
                UnityEngine.Object.Destroy (this.gameObject);
            }
        }
    }

    public void DoDeath ()
    {
        ((Explosive) this.GetComponent (typeof(Explosive))).Explode ();
        // The field is overwritten with the spawned copy.
        deadPipes = (UnityEngine.Transform) UnityEngine.Object.Instantiate (deadPipes, this.transform.position, this.transform.rotation);
    }
}
