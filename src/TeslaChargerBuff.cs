/*
 * Charges one weapon part with a shock. Begin spawns an optional effect as a child. The first
 * contact with an Effectable whose health is above 1 sends a shock of 20, listing the character's
 * Effectable in effected. It then destroys the buff on every part of the weapon, so a single hit
 * uses up the whole charge. OnDestroy removes the effect with it.
 */
using UnityEngine;

public class TeslaChargerBuff : WeaponPartBuff {
	
	public Transform startEffectPrefab;
	
	public Transform effect;
	
	public override void Begin() {
		if(startEffectPrefab) {
			effect = Instantiate(startEffectPrefab) as Transform;
			effect.transform.parent = transform;
			effect.localPosition = Vector3.zero;
			effect.localRotation = Random.rotation;
		}
	}

	public override void PartCollision(GameObject other, Vector3 pos, Vector3 dir, float force) {
		Effectable targ = other.GetComponent(typeof(Effectable)) as Effectable;
		if(targ && (targ.health > 1)) {
			WeaponEffect we = new WeaponEffect();
			we.shock = 20;
			we.effected.Add(weapon.charControl.GetComponent(typeof(Effectable)) as Effectable);
			
			Debug.Log("SHOCK DAMGE!");
			
			targ.DoEffect(we);
			
			// Removing every part's buff, not just this one, ends the charge for the whole weapon.
			foreach(WeaponPart part in (weapon.parts)) {
				TeslaChargerBuff buff = part.GetComponent(typeof(TeslaChargerBuff)) as TeslaChargerBuff;
				if(buff) {
					Destroy(buff);
				}
			}
		}
	}
	
	public virtual void OnDestroy() {
		if(effect) {
			Destroy(effect.gameObject);
		}
	}
}
