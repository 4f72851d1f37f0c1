/*
 * Takes over a Mob once its Effectable health is zero or below. It plays the death sound and clip
 * once, then claims every frame with the legs stopped until despawnTime seconds pass and the
 * object is destroyed.
 */
using System;
[System.Serializable]
public class DeathMobBehavior : MobBehavior {
	public float animationSpeed = 1.0f;
	public string animationName;
	public float despawnTime = 4.0f;

	public MobSound mobDeathSound;

	private float despawnTimer;
	private bool isDieing = false;

	public override bool DoActiveBehavior() {
		if (mob.eff.health > 0)
			return false;

		// isDieing makes the sound and animation start only on the first dying frame.
		if (!isDieing) {
			isDieing = true;
			mob.PlayMobSound(mobDeathSound);

			mob.model.CrossFade(animationName, 0.2F);
			mob.model[animationName].normalizedTime = 0;
			mob.model[animationName].wrapMode = UnityEngine.WrapMode.Once;
			mob.model[animationName].speed = animationSpeed;
		}

		despawnTimer += UnityEngine.Time.deltaTime;

		if (despawnTimer >= despawnTime) {
			UnityEngine.Object.Destroy(this.gameObject);
		}
		
		((LandMovement)this.GetComponent(typeof(LandMovement))).legsSpeed = UnityEngine.Vector3.zero;
		return true;
	}
}
