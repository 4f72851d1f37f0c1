/*
 * Runs a timed attack for a Mob. It waits out a cooldown, then starts only when the target is
 * within attackRange and within minAttackAccuracy degrees of the mob's forward. It plays the
 * attack clip once; as attackTimer passes damageDelay and soundDelay it calls the sibling
 * MobAttack, spawns an optional VisualEffect and plays AttackSound. The private flags and timers
 * carry the attack across the Mob's per-frame active and passive calls.
 */
using System;
[System.Serializable]
public class AttackMobBehavior : MobBehavior {
	public float animationSpeed = 1.0f;
	public string animationName;
	public float rotationSpeed;

	public UnityEngine.AudioClip AttackSound;
	public float damageDelay = 1.0f;
	public float attackDuration = 1.0f;
	public float cooldownDuration = 2.0f;
	public float attackRange = 2.0f;
	public float minAttackAccuracy = 15.0f;
	
	private bool isAttacking = false;
	/// <summary>
	/// Starts true so the cooldown also runs before the first attack: a new mob waits
	/// cooldownDuration seconds before it can strike.
	/// </summary>
	private bool doneDamage = true;
	private float attackTimer = 0.0f;
	private float cooldownTimer = 0.0f;

	public float soundDelay = 0.0f;
	public bool soundPlayed = false;

	public bool requireLOS = true;
	public VisualEffect visEffect;
	public UnityEngine.Vector3 visEffectPos;
	public UnityEngine.Vector3 visEffectDir;

	public override bool DoActiveBehavior() {
		if (mob.target == null)
			return false;

		UnityEngine.Vector3 toTarget = mob.target.position - this.transform.position;

		if (!isAttacking) {
			// Cooldown time accumulates only after damage has landed. With the defaults, damage
			// lands and the attack ends at 1 s, then 2 s of cooldown follow, so attacks begin at
			// most about every 3 s.
			if (doneDamage && cooldownTimer < cooldownDuration) {
				cooldownTimer += UnityEngine.Time.deltaTime;
				return false;
			} else if (!(toTarget.magnitude <= attackRange))
				return false;
			else if (!(UnityEngine.Vector3.Angle(toTarget.normalized, this.transform.forward) <= minAttackAccuracy))
				return false;

			isAttacking = true;
			doneDamage = false;
			attackTimer = 0;
			cooldownTimer = 0;
			

			mob.model.CrossFade(animationName, 0.2F);
			mob.model[animationName].normalizedTime = 0;
			mob.model[animationName].wrapMode = UnityEngine.WrapMode.Once;
			mob.model[animationName].speed = animationSpeed;
			
			soundPlayed = false;
		}

		attackTimer += UnityEngine.Time.deltaTime;

		if (attackTimer >= damageDelay && !doneDamage) {
			((MobAttack)this.GetComponent(typeof(MobAttack))).Attack(mob.target);
			if (visEffect) {
				// visEffectPos and visEffectDir are in the mob's local space and are converted to
				// world space for the spawn point and facing.
				VisualEffect effectObj = ((VisualEffect)((VisualEffect)UnityEngine.Object.Instantiate(this.visEffect, this.transform.TransformPoint(visEffectPos), UnityEngine.Quaternion.LookRotation(this.transform.TransformDirection(visEffectDir), UnityEngine.Vector3.up))).GetComponent(typeof(VisualEffect)));
				effectObj.amplitide = 150f;
			}
			doneDamage = true;
		}

		if (AttackSound != null && !soundPlayed && attackTimer >= soundDelay) {
			((UnityEngine.AudioSource)this.GetComponent(typeof(UnityEngine.AudioSource))).PlayOneShot(AttackSound);
			soundPlayed = true;
		}

		// The attack ends once attackTimer reaches attackDuration, yet this call still returns
		// true and stops the legs, so the mob holds still through that last frame.
		if (attackTimer >= attackDuration)
			isAttacking = false;
		((LandMovement)this.GetComponent(typeof(LandMovement))).legsSpeed = UnityEngine.Vector3.zero;
		return true;
	}

	public virtual bool CanAttack() {
		if (mob.target == null)
			return false;
		UnityEngine.Vector3 toTarget = mob.target.position - this.transform.position;
		// Same tests as the start of an attack, without changing any state; it needs the full
		// cooldown even when no damage was dealt.
		if (cooldownTimer >= cooldownDuration && toTarget.magnitude <= attackRange && UnityEngine.Vector3.Angle(toTarget.normalized, this.transform.forward) <= minAttackAccuracy )
			return true;
		else
			return false;
	}

	public override void DoPassiveBehavior() {
		// An attack cut off here before its damage leaves doneDamage false, so the cooldown stays
		// frozen and the next active call may start a new attack at once.
		this.isAttacking = false;
		if (doneDamage && cooldownTimer < cooldownDuration) {
			cooldownTimer += UnityEngine.Time.deltaTime;
		}
	}
}
