/*
 * Third-person camera that stays behind and above a Rigidbody, turning toward its direction of
 * travel and moving lower and farther back as it speeds up. It keeps the last velocity above
 * minVelocity, so the view holds its heading when the body slows or stops.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowerCamera : MonoBehaviour
{
	public Rigidbody followee;
	public float minVelocity = 4f;
	public float maxVelocity = 25f;
	public float rotationChangeSpeed = 1f;
	public float slowFollowDist = 8f;
	public float slowFollowHeight = 12f;
	public float fastFollowDist = 14f;
	public float fastFollowHeight = 5f;
	public virtual void Start () {}
	
	Vector3 lastVelocity = Vector3.forward;
	Vector3 lookDirection = Vector3.forward;
	public virtual void Update () {
		if(followee.velocity.magnitude > minVelocity) {
			lastVelocity = followee.velocity;
			// Keeps the heading but shortens the length by minVelocity, never below 0.01: a speed
			// of 10 with minVelocity 4 gives length 6.
			lastVelocity = lastVelocity.normalized*Mathf.Max(lastVelocity.magnitude - minVelocity,0.01f);
		}
		// The double cross product is world up with its part along lastVelocity removed,
		// normalized, giving an up direction perpendicular to travel.
		Vector3 verticalVector = Vector3.Cross(Vector3.Cross(lastVelocity,Vector3.up),lastVelocity).normalized;
		// The turn per frame grows with speed and rotationChangeSpeed. Removing the vertical part
		// keeps the look direction level relative to travel.
		lookDirection = Vector3.Exclude(verticalVector,Vector3.Slerp(lookDirection,lastVelocity,Mathf.Clamp01(lastVelocity.magnitude*Time.deltaTime*rotationChangeSpeed))).normalized;
		Debug.DrawRay(followee.transform.position,lookDirection,Color.cyan);
		// Example: length 12.5, maxVelocity 25 and looking along travel give fastness 0.5, so
		// distance Lerp(8,14,0.5)=11 and height Lerp(12,5,0.5)=8.5. Mathf.Lerp clamps, so values
		// above 1 act as 1.
		float fastness = Mathf.Clamp(lastVelocity.magnitude/maxVelocity,0,maxVelocity)*Mathf.Clamp01(Vector3.Dot(lastVelocity.normalized,lookDirection));
		Vector3 cameraPosOffset = -lookDirection.normalized*Mathf.Lerp(slowFollowDist,fastFollowDist,fastness) + verticalVector*Mathf.Lerp(slowFollowHeight,fastFollowHeight,fastness);
		Vector3 cameraDirection = -cameraPosOffset;
		transform.position = followee.transform.position + cameraPosOffset;
		transform.rotation = Quaternion.LookRotation(cameraDirection,Vector3.up);
	}
	public virtual void Main () {}
	
	
	
}
