/*
 * Central component of an enemy. Awake finds the child Animation and the Effectable, and adds an
 * AudioSource. Each frame it hands control to its ordered MobBehavior list. It also offers helpers
 * those behaviors share: turning on the horizontal plane, a line-of-sight test to the target, and
 * playing a MobSound with random pitch and volume.
 */
using System;
using UnityScript.Lang;
[System.Serializable]
[UnityEngine.RequireComponent(typeof(LandMovement))]
[UnityEngine.RequireComponent(typeof(UnityEngine.Rigidbody))]
public class Mob : UnityEngine.MonoBehaviour {
	public UnityEngine.Transform target;
	public MobBehavior[] activeBehaviors;
	
	public UnityEngine.Animation model;
	public Effectable eff;
	public int layerMask = 256;
	
	public virtual void Awake() {
		this.model = ((UnityEngine.Animation)this.GetComponentInChildren(typeof(UnityEngine.Animation)));
		this.eff = ((Effectable)this.GetComponent(typeof(Effectable)));
		
		this.gameObject.AddComponent(typeof(UnityEngine.AudioSource));
	}

	public virtual void Start() {
		
	}

	public virtual void Update() {
		// With no target no behavior runs at all, not even the death behaviors.
		if (target == null)
			return;
		// The first behavior whose DoActiveBehavior returns true claims the frame, and every later
		// one only gets DoPassiveBehavior. E.g. with [Death, Attack, Walk] on a living mob
		// mid-attack, Death returns false, Attack returns true, and Walk runs passively.
		bool activeBehavior = true;
		for (int i = 0; i < activeBehaviors.Length; i++) {
			if (activeBehavior) {
				if (this.activeBehaviors[i].DoActiveBehavior()) {
					activeBehavior = false;
				}
			} else {
				this.activeBehaviors[i].DoPassiveBehavior();
			}
		}
	}

	public virtual void RotateTo (UnityEngine.Vector3 dir, float speed) {
		
		// step is degrees this frame; steps at or below 0.001, including speed zero, leave the
		// rotation unchanged. Exclude drops the up component so the mob only yaws.
		float step = UnityEngine.Time.deltaTime * speed;
		if (step > 0.001f) {
			this.transform.rotation = UnityEngine.Quaternion.RotateTowards(this.transform.rotation, UnityEngine.Quaternion.LookRotation(UnityEngine.Vector3.Exclude(UnityEngine.Vector3.up, dir), UnityEngine.Vector3.up), step);
			
		}
	}

	public virtual bool HasTargetLOS (
		) {
		// True when no collider on layerMask lies between the mob and target positions; needs a
		// non-null target.
		return !UnityEngine.Physics.Linecast(this.transform.position, target.position, layerMask);
	}
	
	public virtual void PlayMobSound(MobSound sound) {
		// A MobSound without a clip is skipped; equal min and max bounds give a fixed pitch or
		// volume.
		if (sound.sound == null)
			return;
		this.audio.pitch = UnityEngine.Random.Range(sound.minPitch, sound.maxPitch);
		this.audio.volume = UnityEngine.Random.Range(sound.minVolume, sound.maxVolume);
		this.audio.PlayOneShot(sound.sound);
	}
}
