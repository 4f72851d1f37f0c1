/*
 * Counts down once ignited or once its Effectable health reaches zero, then calls
 * Explosive.Explode and destroys its object. Since ignited starts true, the countdown runs from
 * the first frame unless it is cleared.
 */
using UnityEngine;

public class BBbomb : MonoBehaviour {
	
	public AudioClip OilCanExplodeSound;

	public float timeBeforeExplode = 2.0f;
	private float timeIgnited = 0;
	
	public bool ignited = true;
	
	// Update is called once per frame
	public virtual void Update () {	
		Effectable eff = GetComponent(typeof(Effectable)) as Effectable;
		if(eff.health <= 0) {
			ignited = true;
		}
		if(ignited) {
			timeIgnited += Time.deltaTime;
			// Equality at 2.0 s already triggers the explosion.
			if(timeIgnited >= timeBeforeExplode) {
				DoDeath();
				GameObject.Destroy(gameObject);
			}
		}	
	}
	
	public virtual void DoDeath() {
		Explosive explosive = GetComponent(typeof(Explosive)) as Explosive;
		explosive.Explode();
	}

}
