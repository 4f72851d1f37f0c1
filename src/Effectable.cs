/*
 * Tracks health for any damageable object and turns WeaponEffect hits into damage, knockback,
 * burning and chained shock. DoEffect scales a hit by the resistance from allegiancies, DoDamage
 * lowers health and batches floating numbers through ShowDamageDisplay, and Update burns, fades
 * the hit flash and calls Death while health is at or below zero. Awake must run before Start or
 * any hit, because both use the GameController it finds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Effectable : MonoBehaviour
{
	public float maxHealth = 1;
	
	public float health = 1;
	
	public float armour = 1;
	
	public float fire;

	/// <summary>
	/// Burning costs fireDamage plus fireHealthDamage times maxHealth per second, so maxHealth 100
	/// gives 8.
	/// </summary>
	float fireDamage = 4;

	float fireHealthDamage = 0.04f;
	
	public float penetration;
	
	public float penetrationHealing = 0.5f;
	
	float hitShade;
	
	public AllegiancyList allegiancies;
	
	public BooleanValue deathOutput;
	
	public bool showDamage = true;

	DamageDisplay lastDamageDisplay;

	float lastHealthShown;

	float minDamageDisplay = 0.05f;

	GameController control;
	
	public Transform fireObj;

    public virtual void Awake()
	{
		control = ((GameController) FindObjectOfType(typeof(GameController)));
		lastHealthShown = maxHealth;
	}
	
	public virtual void Start()
	{
		if (fireObj == null)
		{
			fireObj = ((Transform) Instantiate(control.effects.fireDamageEffect, transform.position, Quaternion.identity));
			fireObj.parent = transform;
			((ParticleSystem) fireObj.GetComponent(typeof(ParticleSystem))).enableEmission = false;
		}
	}
	
	public virtual float DoEffect(WeaponEffect eff)
	{
		// If this object is already in eff.effected, an earlier step of the same shock chain
		// reached it, so shock is not applied again.
		bool subEffect = eff.effected.Contains(this);
		eff.effected.Add(this);
		float resistance = allegiancies.GetAffiliation(eff.allegiancies);
		float forceDiff = (eff.force.magnitude / 50) * (1 - resistance);
		// With no resistance, a force of 500 gives forceDiff 10 and adds 1 to slicing. Resistance
		// 1 cancels the damage.
		float damageAmount = (eff.slicing + ((forceDiff * forceDiff) / 100)) * (1 - resistance);
		if (!subEffect && eff.shock > 0)
		{
			float shockValue = eff.shock;
			Debug.Log(shockValue);
			damageAmount += shockValue * (1 - resistance);
			if (control.effects.shockDamageEffect)
			{
				Transform effectObj = ((Transform) Instantiate(control.effects.shockDamageEffect, transform.position, Quaternion.identity));
				effectObj.parent = transform;
			}
			StartCoroutine(TransferShockDamage(eff));
		}
		if (eff.fire > fire)
		{
			fire = eff.fire;
		}
		if (health > 0)
		{
			hitShade = Mathf.Min(2, (damageAmount / maxHealth) * 8);
		}
		if (rigidbody != null)
		{
			rigidbody.AddForce(eff.force * (1 - (resistance * 0.9f)));
		}
		DoDamage(damageAmount);
		return damageAmount;
	}
	
	public virtual IEnumerator TransferShockDamage(WeaponEffect eff)
	{
		// After 0.2 seconds, each other Effectable within 6 units gets a new effect that carries
		// only the shock and the shared effected list. The chain therefore spreads until it meets
		// objects already hit.
		yield return new WaitForSeconds(0.2f);
		Collider[] nearby = Physics.OverlapSphere(transform.position, 6f);
		for (int i = 0; i < nearby.Length; ++i)
		{
			Effectable other = ((Effectable) nearby[i].GetComponent(typeof(Effectable)));
			if (other != null && other != this)
			{
				WeaponEffect shockEffect = new WeaponEffect();
				shockEffect.shock = eff.shock;
				shockEffect.effected = eff.effected;
				other.DoEffect(shockEffect);
			}
		}
	}
	
	public virtual void OnCollisionEnter(Collision coll)
	{
		float forceDiff = coll.impactForceSum.magnitude / 50;
		// Collisions lower health directly, with no damage number: an impulse of 100 costs
		// (100/50)^2*3 = 12.
		health -= ((forceDiff * forceDiff) * 3);
	}
	
	public virtual void Update()
	{
		if (penetration > 0)
		{
			penetration = Mathf.Clamp01(penetration - penetrationHealing * Time.deltaTime);
		}
		if (fireObj)
		{
			((ParticleSystem) fireObj.GetComponent(typeof(ParticleSystem))).enableEmission = fire > 0;
		}
		if (fire > 0)
		{
			fire -= Time.deltaTime;
			DoDamage((fireDamage + (fireHealthDamage * maxHealth)) * Time.deltaTime);
		}
		foreach (Renderer rend in GetComponentsInChildren(typeof(Renderer)))
		{
			rend.material.color = new Color(1 + hitShade, 1 + hitShade, 1 + hitShade, 1);
		}
		if (hitShade > 0)
		{
			hitShade -= Time.deltaTime * 16;
		}
		else
		{
			hitShade = 0;
		}
		if (health <= 0)
		{
			// This runs every frame while health stays at or below zero.
			deathOutput.SetVal(true);
			Death();
		}
	}
	
	public virtual void DoDamage(float amount)
	{
		health -= amount;
		// maxHealth 100 sets a threshold of 5, so hits of 3 and 3 show nothing and then 6.
		if (showDamage && !(Mathf.Abs(lastHealthShown - health) < Mathf.Max(maxHealth * minDamageDisplay, 1)))
		{
			ShowDamageDisplay(Mathf.Floor(lastHealthShown - health));
			lastHealthShown = health;
		}
	}
	
	public virtual void ShowDamageDisplay(float amount)
	{
		// A display whose timer is at most 0.5 is reused: its number grows and its timer restarts,
		// so rapid hits merge into one figure.
		if (lastDamageDisplay == null || !(lastDamageDisplay.timer <= 0.5f))
		{
			DamageDisplay display = new DamageDisplay();
			display.pos = transform.position;
			display.timer = 0;
			display.num = amount;
			control.gui.damageDisplays.Push(display);
			lastDamageDisplay = display;
		}
		else
		{
			lastDamageDisplay.timer = 0;
			lastDamageDisplay.num += amount;
			lastDamageDisplay.pos = transform.position;
		}
	}
	
	public virtual void OnDrawGizmos()
	{
		deathOutput.DrawConnection(transform.position, false);
	}
	
	public virtual void Death()
	{
	}
}
