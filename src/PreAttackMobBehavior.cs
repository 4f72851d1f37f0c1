/*
 * Adds a wind-up before an AttackMobBehavior. When the target is closer than MinAttackRange and
 * visible, it plays the wind-up clip, stops the legs and turns toward the target. After prepTime
 * it hands frames to the wrapped attack for as long as that attack keeps claiming them.
 */
using System;
[System.Serializable]
public class PreAttackMobBehavior : MobBehavior {
	// WindUp Behavior
	public float animationSpeed = 1f;
	public string animationName;
	public float rotationSpeed;

	public float prepTime = 1.0f;
	public float MinAttackRange = 1.0f;
	public float MaxAttackRange = 2.0f;

	public AttackMobBehavior attack;
	/// <summary>
	/// Cleared only when the target passes MaxAttackRange, sight is lost, or a passive call
	/// arrives. E.g. Min 1, Max 2: the wind-up starts under 1 m and holds until beyond 2 m.
	/// </summary>
	private bool isAttacking = false;
	private bool isDoingAttackBehavior = false;
	private float timer = 0.0f;

	public override bool DoActiveBehavior() {
		// Assumes a target; Mob.Update calls behaviors only when one is set.
		UnityEngine.Vector3 toTarget = mob.target.position - this.transform.position;
		if (this.isDoingAttackBehavior) {
			this.isDoingAttackBehavior = this.attack.DoActiveBehavior();
			if (this.isDoingAttackBehavior) {
				return true;
			}
		}
		// While the wrapped attack is not running, its passive call keeps its cooldown advancing.
		this.attack.DoPassiveBehavior();
		if (!this.isAttacking && toTarget.magnitude < MinAttackRange && mob.HasTargetLOS()) {
			isAttacking = true;

			timer = 0;

			mob.model.CrossFade(animationName, 0.2F);
			mob.model[animationName].normalizedTime = 0;
			mob.model[animationName].wrapMode = UnityEngine.WrapMode.Once;
			mob.model[animationName].speed = animationSpeed;
			
		}

		if (isAttacking) {

			if ((toTarget.magnitude > MaxAttackRange) || (!mob.HasTargetLOS())) {
				isAttacking = false;
				return false;
			}

			((LandMovement)this.GetComponent(typeof(LandMovement))).legsSpeed = UnityEngine.Vector3.zero;
			mob.RotateTo(toTarget.normalized, rotationSpeed);

			timer += UnityEngine.Time.deltaTime;
			
			// Once this returns true, later calls resume the attack through the branch at the top.
			if (timer > prepTime) {
				isDoingAttackBehavior = attack.DoActiveBehavior();
			}
			
			return true;
			
		}
		return false;
	}

	public override void DoPassiveBehavior() {
		this.isAttacking = false;
	}
}
