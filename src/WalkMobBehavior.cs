/*
 * Claims the frame whenever MobPathfinding holds a waypoint. It drives the legs forward, plays the
 * walk clip at a speed scaled by current ground speed, and turns toward the waypoint at a rate
 * scaled the same way.
 */
using System;
[System.Serializable]
public class WalkMobBehavior : MobBehavior {
	public float animationSpeed;
	public float rotationSpeed;
	public string animationName;
	
	public override bool DoActiveBehavior() {
		if (((MobPathfinding)this.GetComponent(typeof(MobPathfinding))).currentWaypoint == null)
			return false;

		UnityEngine.Vector3 dir = ((MobPathfinding)this.GetComponent(typeof(MobPathfinding))).currentWaypoint.position - this.transform.position;
		if(mob.target != null)
			((LandMovement)this.GetComponent(typeof(LandMovement))).legsSpeed = this.transform.forward;
		mob.model.CrossFade(animationName, 0.4F);
		mob.model[animationName].speed = animationSpeed * ((LandMovement)this.GetComponent(typeof(LandMovement))).groundMovement.magnitude;
		// A mob that is not yet moving does not turn, since the step is zero; RotateTo also
		// ignores the waypoint's height difference.
		mob.RotateTo(dir, rotationSpeed * ((LandMovement)this.GetComponent(typeof(LandMovement))).groundMovement.magnitude);
		return true;
	}
}
