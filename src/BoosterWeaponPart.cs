using UnityEngine;

public class BoosterWeaponPart : WeaponPart {
	
	public float abilityDuration = 0.9f;
	public float force = 100;

	public float chargeCost = 60.0f;
	
	private bool doingAbility = false;
	private float abilityTimer = 0;
	
	public ParticleSystem particals;
	
	// Use this for initialization
	public override void Start () {
	
	}
	
	// Called when this item can be ACTIVATED!!!
	public override void DoAbility(int index) {
		if(!doingAbility) {
			if(weapon.charge >= chargeCost) {
				doingAbility = true;

				abilityTimer = 0;
				
				particals.Play();
				
				Debug.Log("Booster Activated!");
				
				weapon.charge -= chargeCost;
			}
		}
	}
	
	public override void FixedUpdate () {
		if(doingAbility) {
			// Thrust falls linearly from full force to zero over the ability duration.
			rigidbody.AddForce(transform.right*force*(1.0f-(abilityTimer/abilityDuration)));
			
			// advance the ability timer and disable ability if finished
			abilityTimer += Time.deltaTime;
			if(abilityTimer > abilityDuration) {
				doingAbility = false;
			}
			
			// Apply 'heat' effect to things behind booster
			RaycastHit[] hits = Physics.SphereCastAll(transform.position-(transform.right*0.5f), 0.5f, -transform.right, 2.0f);
			for(var i = 0; i < hits.Length; i++) {
				var hit = hits[i];

				Effectable target = hit.collider.GetComponent(typeof(Effectable)) as Effectable;
				
				if(target) {
					WeaponEffect we = new WeaponEffect();
					we.fire = 4.0f;
					target.DoEffect(we);
				}
			}
		}
	}
}
