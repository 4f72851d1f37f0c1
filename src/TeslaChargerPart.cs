/*
 * Spends 80 charge to add a TeslaChargerBuff to every part of the weapon. The 2 s timer only
 * blocks a new activation. The buffs stay until one of them lands a hit and clears them all.
 */
using UnityEngine;

public class TeslaChargerPart : WeaponPart {
	
	public float abilityDuration = 2.0f;

	public float chargeCost = 80.0f;
	
	public Transform abilityEffect;
	
	private bool doingAbility = false;
	private float abilityTimer = 0;
	
	// Use this for initialization
	public override void Start () {
	
	}
	
	// Called when this item can be ACTIVATED!!!
	public override void DoAbility(int index) {
		if(!doingAbility) {
			if(weapon.charge >= chargeCost) {
				doingAbility = true;

				abilityTimer = 0;
				
				Debug.Log("Tesla Charger Activated!");
				
				weapon.charge -= chargeCost;
				
				foreach(WeaponPart part in (weapon.parts)) {
					// Each buff needs weapon and the effect prefab set before Begin, because Begin
					// uses startEffectPrefab and PartCollision uses weapon.
					TeslaChargerBuff buff = part.gameObject.AddComponent(typeof(TeslaChargerBuff)) as TeslaChargerBuff;
					buff.weapon = weapon;
					buff.startEffectPrefab = abilityEffect;
					buff.Begin();
				}
			}
		}
	}
	
	/// <summary>
	/// This ticks in FixedUpdate but uses Time.deltaTime, which Unity reports as the fixed step
	/// here.
	/// </summary>
	public override void FixedUpdate () {
		if(doingAbility) {
			// advance the ability timer and disable ability if finished
			abilityTimer += Time.deltaTime;
			if(abilityTimer > abilityDuration) {
				doingAbility = false;
			}
		}
	}

}
