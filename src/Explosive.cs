/*
 * Plays a sound, optionally spawns an object, and gives every Effectable collider inside a sphere
 * a weapon effect whose push falls off linearly with distance; Explode does all of this, as Start
 * and Update are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class Explosive : MonoBehaviour {
    public float explodeRadius = 6;
    public float minForce = 50;
    public float maxForce = 200;

    public Transform spawn = null;
    public float fire = 0;

    public AllegiancyList allegiancies = new AllegiancyList();

    public AudioClip ExplosionSound;

    public Vector3 spawnPos = Vector3.zero;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}


    public virtual void Explode() {

        AudioSource.PlayClipAtPoint(ExplosionSound, transform.position);

		var objs = 
            Physics.OverlapSphere (
                transform.position, explodeRadius);

        if (spawn != null) {
            // spawnPos is in local space, so the spawn follows this object's rotation and scale.
            Instantiate(spawn, transform.TransformPoint(spawnPos), Quaternion.identity);

        }
			

        for (int i = 0; i < objs.Length; i ++) {
            var e = (Effectable)objs[i].GetComponent(typeof(Effectable));

            if (e != null)
            {
                var direction = (e.transform.position - transform.position);
                // At distance 0 intensity is maxForce 200; at 3 of radius 6 it is 50 + 0.5 × 150 =
                // 125; at the edge it is minForce 50.
                var intensity = minForce + (1f - direction.magnitude / explodeRadius) * (maxForce - minForce);

                var force = direction.normalized * intensity;

                WeaponEffect effect = new WeaponEffect();
                effect.force = force;
                // Slicing grows with the push, so 125 / 30 gives about 4.2.
                effect.slicing = force.magnitude / 30f;
                effect.fire = fire;
                effect.allegiancies = allegiancies;


                e.DoEffect(effect);

                Debug.DrawLine(transform.position, e.transform.position, Color.red, 0.5f);
            }
        }

    } 
}
