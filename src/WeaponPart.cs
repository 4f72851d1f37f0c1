/*
 * Gives a weapon part physical contact with the level and other bodies. Trigger enter and stay
 * events run ApplyResistance. It ignores other parts and the character, and pushes back as a
 * velocity change based on a restitution formula. Each applied hit goes to PartCollision, which
 * passes it to every WeaponPartBuff on the object, and may spawn sparks. An optional looping wind
 * sound follows the part's speed.
 */
using UnityEngine;

public class WeaponPart : MonoBehaviour {

	public float resistance = 1.0f;
	public float bounce = 1.0f;
	private int layerMask = 1 << 8;
	public WeaponSegment weapon;
	public int abilityButton = -1;
	
	public AudioClip windSound;
	
	public Transform collisionEffect;
	private float separationForce = 0;
	
	// Use this for initialization
	public virtual void Awake() {
		// Start and FixedUpdate use audio, so the source must exist before Start.
		gameObject.AddComponent(typeof(AudioSource));
	}
	
	public virtual void Start () {
		if(windSound) {
			audio.clip = windSound;
			audio.loop = true;
			audio.Play();
		}
	}
		
	// Update is called once per frame
	public virtual void Update () {
	}
	
	public virtual void FixedUpdate() {
		if(windSound) {
			float vel = rigidbody.velocity.magnitude;
			// Speed 10 gives volume 0.5.
			audio.volume = vel/20.0f;
			float side = -Camera.main.transform.InverseTransformDirection(rigidbody.velocity).z;
			// Example: speed 80 with no sideways motion relative to the camera gives pitch 0.5.
			audio.pitch = (vel/160.0f)+(side/250.0f);
		}
	}

	public virtual void DoAbility(int index) {
	}

	public virtual void OnTriggerEnter (Collider other) {
		ApplyResistance(other, true);
	}
	
	public virtual void OnTriggerStay (Collider other) {
		ApplyResistance(other, false);
	}

	public virtual void ApplyResistance(Collider other, bool initialHit) {

		// Skips contact between parts of the weapon and with the character.
		if(other.GetComponent(typeof(WeaponPart)) || other.GetComponent(typeof(CharacterScript))) {
			return;
		}
		//--------------------------------
		
		Effectable oef = other.GetComponent(typeof(Effectable)) as Effectable;
		LevelBarrier lb = other.GetComponent(typeof(LevelBarrier)) as LevelBarrier;
		
		//--------------------------------
		
		if(other.rigidbody == null && lb == null) {
			return;
		}
		
		//--------------------------------
		
		Vector3 barrierNormal = new Vector3();
		Vector3 moveNormal;
		
		// A barrier supplies its own facing; otherwise the push runs opposite this part's
		// velocity, and moveNormal points from this part to the other.
		if(lb != null) {
			barrierNormal = -lb.barrierNormal;
			moveNormal = barrierNormal;

		} else {
			barrierNormal = ((-rigidbody.velocity.normalized));
			
			moveNormal = (other.transform.position-transform.position).normalized;
		}
				
		Vector3 otherCenter;
		if(other.rigidbody != null) {		
			otherCenter = other.rigidbody.centerOfMass;
		} else {		
			otherCenter = other.transform.position;
		}
		
		// The contact point is shifted 0.1 units against barrierNormal from the nearest bounds
		// point.
		Vector3 closestPoint = other.ClosestPointOnBounds(transform.position)-(barrierNormal*0.1f);
		
		float coef = 0.15f;
		
		float velChange;
		float ovelChange;
		
		float mass;
		float omass;
		
		float f1;
		float f2;
		
		if(other.rigidbody != null && lb == null) {
		
			// Signed speed along barrierNormal: the projection's length, negative when moving
			// against it.
			velChange = Vector3.Project(rigidbody.velocity, barrierNormal).magnitude*( (Vector3.Dot(rigidbody.velocity, barrierNormal) >= 0) ? 1.0f : -1.0f);			
			ovelChange = Vector3.Project(other.rigidbody.velocity, barrierNormal).magnitude*( (Vector3.Dot(other.rigidbody.velocity, barrierNormal) >= 0) ? 1.0f : -1.0f);

			mass = rigidbody.mass;
			omass = other.rigidbody.mass;
			
			// Example with both masses 1, this part at -2 and the other at rest: f1 = 1.15 and f2
			// = -1.15, so this part loses 1.15 of its closing speed and the other gains it.
			f1 = CalculateCollisionVelocity(coef,0, ovelChange-velChange, mass, omass) + ((lb) ? separationForce : 0);
			f2 = CalculateCollisionVelocity(coef,0, velChange-ovelChange, omass, mass) - ((lb) ? separationForce : 0);
		
			// On stay frames the push happens only when both checks pass; the entering frame
			// always applies it.
			if(Vector3.Dot(barrierNormal, moveNormal) > 0 || initialHit) {
				if(f2-f1 > 0 || initialHit) {
	
					rigidbody.AddForceAtPosition(f1*barrierNormal, closestPoint, ForceMode.VelocityChange);
					
					// Converts the velocity change into a force as change times mass over the
					// frame time.
					PartCollision(other.gameObject, closestPoint, -barrierNormal, (f1*barrierNormal*rigidbody.mass*(1.0f/Time.deltaTime)).magnitude);
					
					CreateVisualEffects(closestPoint, -barrierNormal, (f1*barrierNormal*rigidbody.mass*(1.0f/Time.deltaTime)).magnitude);
					
					// Effectable bodies take the push through DoEffect; others take it directly.
					if(oef != null) {
						WeaponEffect we = new WeaponEffect();
						we.force = f2*barrierNormal*other.rigidbody.mass*(1.0f/Time.deltaTime);
						we.slicing = 0;
						oef.DoEffect(we);
					} else if(other.rigidbody) {
						other.rigidbody.AddForceAtPosition(f2*barrierNormal, closestPoint, ForceMode.VelocityChange);
					}
				}
			}
		} else {
			// Reached only for barriers, because the case with no rigidbody and no barrier
			// returned earlier.
			velChange = Vector3.Project(rigidbody.velocity, barrierNormal).magnitude*( (Vector3.Dot(rigidbody.velocity, barrierNormal) >= 0) ? 1.0f : -1.0f);			
			mass = rigidbody.mass;
			
			if(velChange >= 0) {
				// Removes the speed into the barrier plus 15% more: velChange 4 gives -4.6,
				// leaving a 0.6 rebound.
				Vector3 addF = -(velChange+(velChange*coef))*barrierNormal;
				rigidbody.AddForce(-(velChange+(velChange*coef))*barrierNormal, ForceMode.VelocityChange);
			
				PartCollision(other.gameObject, closestPoint, -barrierNormal, (addF*rigidbody.mass*(1.0f/Time.deltaTime)).magnitude);
			
				CreateVisualEffects(closestPoint, -barrierNormal, (addF*rigidbody.mass*(1.0f/Time.deltaTime)).magnitude);
			}
		}
	}

	public virtual void PartCollision(GameObject other, Vector3 pos, Vector3 dir, float force){
	
		Component[] buffs = GetComponents(typeof(WeaponPartBuff));
		foreach(WeaponPartBuff buff in buffs) {
			buff.PartCollision(other, pos, dir, force);
		}
	
	}

	/// <summary>
	/// With u1 = 0 this reduces to m2*u2*(1+cr)/(m1+m2).
	/// </summary>
	public float CalculateCollisionVelocity(float cr, float u1, float u2, float m1, float m2) {
		return ((cr*m2*(u2-u1)) + (m1*u1) + (m2*u2))/(m1+m2);
	}
	
	public void CreateVisualEffects(Vector3 pos, Vector3 dir, float force) {
		if(collisionEffect != null) {
			// The sparks face along dir and take the hit's force.
			SparksEffect sparks = (Instantiate(collisionEffect, pos, Quaternion.LookRotation(dir, Vector3.up)) as Transform).GetComponent(typeof(SparksEffect)) as SparksEffect;
			sparks.force = force;
		}
	}
}
