/*
 * Groups the parts of one weapon and holds the charge pool that part abilities spend. Charge
 * regenerates each frame up to maxCharge. DoAllAbilities fires every part bound to a button, and
 * DestroyWeapon removes the parts before the segment's own object.
 */
using UnityEngine;

public class WeaponSegment : MonoBehaviour {
	
	public WeaponPart rootPart;
	public WeaponPart[] parts;
	
	//special ability energy
	public float charge = 0;
	public float maxCharge = 100;
	
	public float chargeRegen = 10;
	
	public CharacterControl charControl;
	
	public virtual void Awake() {
		charControl = GameObject.FindObjectOfType(typeof(CharacterControl)) as CharacterControl;
	}

	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Regenerate charge
		if(charge < maxCharge) {
			// Charge can overshoot by one frame's regen: 99 plus 10 over 0.2 s gives 101, clamped
			// to 100 next frame.
			charge += chargeRegen*Time.deltaTime;
		} else {
			charge = maxCharge;
		}
	}
	
	//------
	
	public virtual void DoAllAbilities(int button) {
		foreach(WeaponPart part in parts) {
			if(part.abilityButton == button) {
				// Every part is called with index 0, whatever the button.
				part.DoAbility(0);
			}
		}
	}
	
	//------
	
	public virtual void DestroyWeapon() {
		foreach(WeaponPart part in parts) {
			Destroy(part.gameObject);
		}
		Destroy(gameObject);
	}
	
	//------
	
	// Events
	
	public virtual void PartCollision(WeaponPart part, Vector3 pos, Vector3 dir, float force) {
		
	}
}
