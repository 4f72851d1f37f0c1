/*
 * Makes a Mob run from its target while the target is within fleeDistance. It asks MobPathfinding
 * for a direction away from the target that bends around obstacles, drives the legs forward and
 * turns toward that direction, with animation and turn speed scaled by current ground speed.
 */
using System;
using UnityScript.Lang;
[System.Serializable]
public class FleeMobBehavior : MobBehavior {

	public float animationSpeed;
	public float rotationSpeed;

	public string animationName;
	public float fleeDistance;

	public override bool DoActiveBehavior() {
		if (mob.target == null)
			return false;
		// The away-from-target unit vector is passed with length 10, so dir is 10 units long when
		// nothing is hit, otherwise bent around the obstacle.
		UnityEngine.Vector3 dir = ((MobPathfinding)this.GetComponent(typeof(MobPathfinding))).GetWalkDirection((this.transform.position - mob.target.position).normalized, 10.0f);
		UnityEngine.Debug.DrawRay(this.transform.position, dir, UnityEngine.Color.cyan);
		float diff = UnityEngine.Vector3.Distance(this.transform.position, mob.target.position);
		// Flees only within fleeDistance: with fleeDistance 8, a target exactly 8 away still
		// triggers fleeing.
		if (!(diff <= fleeDistance))
			return false;
		else {
			((LandMovement)this.GetComponent(typeof(LandMovement))).legsSpeed = this.transform.forward;
			mob.model.CrossFade(animationName, 0.3F);
			mob.model[animationName].speed = animationSpeed * ((LandMovement)this.GetComponent(typeof(LandMovement))).groundMovement.magnitude;
			// Turning scales with ground speed, so a mob standing still first starts walking
			// forward before it turns away.
			mob.RotateTo(dir.normalized, rotationSpeed * ((LandMovement)this.GetComponent(typeof(LandMovement))).groundMovement.magnitude);
			return true;
		}
	}
}
