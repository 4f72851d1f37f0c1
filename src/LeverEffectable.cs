/*
 * Simulated spinning lever. Weapon hits set a spin speed, a restoring force and friction pull it
 * back toward zero, and the angle is clamped at maxSpin. Each fixed step it turns the object about
 * y and publishes abs(spin)/maxSpin to a ScalarOutput on the same object and to a float output.
 * Update plays a ratchet click every rachetFrequency degrees of travel.
 */
using System;
using UnityEngine;

[Serializable]
public class LeverEffectable : Effectable
{
	
	public FloatValue output;
	public float triggerMinValue = 0.9f;
	public float spinSpeed;
	public float spin;
	public float minSpin;
	public float maxSpin = 1000f;
	public float turningForce = -0.5f;
	public float restraintBounce = 0.2f;
	public float spinFriction = 0.05f;
	public bool biDirectional = true;
	public float soundPitch = 1f;
	public float soundVolume = 1f;
	public AudioClip rachetSound;
	public float rachetFrequency;
	float lastRachetSpin;
	
	float originalSpin;
	public override void Awake () {
		base.Awake();
		originalSpin = transform.eulerAngles.y;
	}
	bool lastSpinPos = true;
	public virtual void FixedUpdate () {
		// turningForce is negative by default, so this pushes spinSpeed against the sign of spin,
		// back toward the rest angle.
		spinSpeed += turningForce*Mathf.Sign(spin);
		spinSpeed = Mathf.Max(Mathf.Abs(spinSpeed) - spinFriction, 0f)*Mathf.Sign(spinSpeed);
		if(Mathf.Abs(spin + spinSpeed) < maxSpin) {
			// lastSpinPos tracks which side of zero spin is on, with a band of 2 either way: it
			// turns negative only below -2 and positive only above 2. Each flip damps spinSpeed by
			// restraintBounce and leaves spin unmoved for that step.
			if(lastSpinPos != (spin > (lastSpinPos ? -1:1) * 2f)) {
				lastSpinPos = !lastSpinPos;
				spinSpeed *= restraintBounce;
			} else {
				spin += spinSpeed;
			}
		} else {
			// Reaching the limit stops the lever and pins spin at plus or minus maxSpin.
			spinSpeed = 0;
			spin = maxSpin*Mathf.Sign(spin);
		}
		
		
		// Example: spin -500 with maxSpin 1000 gives 0.5 to both outputs.
		transform.localRotation = Quaternion.Euler(0,originalSpin+spin,0);
		((ScalarOutput)GetComponent(typeof(ScalarOutput))).output = Mathf.Abs(spin)/maxSpin;
		output.SetVal((Mathf.Abs(spin)/maxSpin));
	}
	public override float DoEffect (WeaponEffect eff) {
		// Only the force's component along the lever's local x counts, divided by 120; the return
		// value is always 0.
		spinSpeed = (transform.InverseTransformDirection(eff.force).x) / 120f;
		return 0;
	}
	public override void Update () {
		// A click plays each time spin has moved more than rachetFrequency since the last click,
		// with pitch rising with spin speed.
		if(Mathf.Abs(spin - lastRachetSpin) > rachetFrequency) {
			audio.pitch = 0.38f + (Mathf.Abs(spinSpeed)/maxSpin) * soundPitch / 2f;
			lastRachetSpin = spin;
			audio.PlayOneShot(rachetSound);
		}
	}
	public override void OnDrawGizmos () {
		output.DrawConnection(transform.position,false);
	}
}
