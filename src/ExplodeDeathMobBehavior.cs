/*
 * Takes over a Mob once its Effectable health is zero or below. It plays the death clip once and
 * holds the legs still; after despawnTime seconds it triggers the sibling Explosive and destroys
 * the object.
 */
using System;
[System.Serializable]
public class ExplodeDeathMobBehavior : MobBehavior {

	public float animationSpeed= 1.0F;
	public string animationName;
	public float despawnTime = 4.0f;

	private float despawnTimer;
	private bool isDieing = false;

	public override bool DoActiveBehavior(){
		if(mob.eff.health > 0)
			return false;
		if(!isDieing){
			isDieing = true;
			mob.model.CrossFade(animationName, 0.2F);
			mob.model[animationName].normalizedTime = 0;
			mob.model[animationName].wrapMode = UnityEngine.WrapMode.Once;
			mob.model[animationName].speed = animationSpeed;
		}
		despawnTimer += UnityEngine.Time.deltaTime;
		
		// Explode is called before Destroy, while the object and its components still exist.
		if(despawnTimer >= despawnTime){
			((Explosive)this.GetComponent(typeof(Explosive))).Explode();
			UnityEngine.Object.Destroy(this.gameObject);
		}
		((LandMovement)this.GetComponent(typeof(LandMovement))).legsSpeed = UnityEngine.Vector3.zero;
		return true;
	}
}
