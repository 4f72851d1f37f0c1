using UnityEngine;

public class BombingBayWeaponPart : WeaponPart {
	
	public float abilityDuration = 0.9f;
	public float chargeCost = 60.0f;

	private bool doingAbility = false;
	private float abilityTimer = 0;
	
	public int numBombs = 5;
	public float unloadSpeed = 0.3f;
	public float unloadForce = 10;
	
	private Vector3 unloadDirection;
	
	public Rigidbody bombPrefab;
	
	private int bombsUnloaded = 0;

	// Use this for initialization
	public override void Start () {
		// Bombs are always thrown away from the first CharacterScript found, in the direction
		// fixed at Start.
		CharacterScript control = GameObject.FindObjectOfType(typeof(CharacterScript)) as CharacterScript;
		unloadDirection = (transform.position-control.transform.position).normalized;
	}
	
	// Called when this item can be ACTIVATED!!!
	public override void DoAbility(int index) {
		if(!doingAbility) {
			// Charge is spent only when enough is stored; below chargeCost the press does nothing.
			if(weapon.charge >= chargeCost) {
				doingAbility = true;
				abilityTimer = 0;
				
				Debug.Log("Bombing Bay Activated!");
				
				weapon.charge -= chargeCost;
				
				bombsUnloaded = 0;
			}
		}
	}
	
	public override void FixedUpdate () {
		if(doingAbility) {
			if(bombsUnloaded < numBombs) {
				// Bomb n drops at n*unloadSpeed seconds: with 5 bombs at 0.3 the last drops at 1.2
				// s, past the 0.9 s duration, so the ability lasts until it is released.
				if(abilityTimer >= bombsUnloaded*unloadSpeed) {
					Rigidbody bomb = Instantiate(bombPrefab, transform.position+(unloadDirection*1), Random.rotation) as Rigidbody;
					// Bombs inherit the part's velocity plus the throw.
					bomb.velocity = rigidbody.velocity+(unloadDirection*unloadForce);
					bombsUnloaded++;
				}
			}
			
			// advance the ability timer and disable ability if finished
			abilityTimer += Time.deltaTime;
			if(abilityTimer > abilityDuration && bombsUnloaded >= numBombs) {
				doingAbility = false;
			}
		}
	}

}
