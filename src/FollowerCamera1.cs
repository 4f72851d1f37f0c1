/*
 * Camera that trails a Rigidbody in a fixed direction and at a fixed distance during FixedUpdate.
 * It pulls in and up when something on the masked layers blocks the line to the followee, adds an
 * offset that lags toward the travel velocity, and eases both position and rotation. Nothing
 * happens while followee is null.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowerCamera1 : MonoBehaviour
{
	public Rigidbody followee;
	public float minVelocity = 4f;
	public float maxVelocity = 25f;
	public float rotationChangeSpeed = 1f;
	public Vector3 followDirection = Vector3.forward;
	public float followDistance = 7f;
	public Vector3 posVelocityOffset = Vector3.zero;
	public float posVelocityDistance = 0.5f;
	public float posVelocitySpeed = 0.5f;
	public float smoothingSpeed = 1f;
	
	Vector3 lastVelocity = Vector3.forward;
	Vector3 lookDirection = Vector3.forward;
	int layerMask = 0x100;
	public virtual void Start () {}
	
	public virtual void FixedUpdate () {
		if(followee != null){
			
			if(followee.velocity.magnitude > minVelocity) {
				lastVelocity = followee.velocity;
				// Rescaled to speed minus minVelocity, at least 0.01, so slow drift barely affects
				// the offset.
				lastVelocity = lastVelocity.normalized*Mathf.Max(lastVelocity.magnitude - minVelocity,0.01f);
			}
			Vector3 verticalVector = Vector3.Cross(Vector3.Cross(lastVelocity,Vector3.up),lastVelocity).normalized;
			lookDirection = Vector3.Exclude(verticalVector,Vector3.Slerp(lookDirection,lastVelocity,Mathf.Clamp01(lastVelocity.magnitude*Time.deltaTime*rotationChangeSpeed))).normalized;
			
			// posVelocityOffset moves a fraction posVelocitySpeed*deltaTime of the way toward
			// lastVelocity*posVelocityDistance each step, so the camera leads the motion with a
			// lag.
			posVelocityOffset = Vector3.Lerp(posVelocityOffset,lastVelocity*posVelocityDistance,posVelocitySpeed*Time.deltaTime);
			
			Vector3 cameraPosOffset = -followDirection.normalized*followDistance;
			
			// Casts from the followee toward the intended camera spot, no farther than
			// followDistance, only against layers in layerMask.
			var hits = Physics.RaycastAll(followee.transform.position,cameraPosOffset,cameraPosOffset.magnitude,layerMask);
			// RaycastAll gives its hits in no order; the nearest is the one that blocks the view.
			System.Array.Sort(hits,(a,b) => a.distance.CompareTo(b.distance));
			if(hits.Length > 0){
				cameraPosOffset = hits[0].point - followee.transform.position;
				// Raises the camera by the length lost: with followDistance 7 and a hit 3 units
				// away, it moves 4 units up.
				cameraPosOffset += Vector3.up*(followDistance - cameraPosOffset.magnitude);
			}
			// Taken before the velocity offset is added, so the camera faces along the unshifted
			// offset back toward the followee.
			Vector3 cameraDirection = -cameraPosOffset;
			cameraPosOffset += posVelocityOffset;
			
			// Eases the offset from the followee rather than the world position, so the camera
			// keeps pace with the body while the offset settles.
			transform.position = followee.transform.position + Vector3.Lerp(transform.position - followee.transform.position,cameraPosOffset,smoothingSpeed*Time.deltaTime);
			transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(cameraDirection,Vector3.up),smoothingSpeed*Time.deltaTime);
		}
	}
	public virtual void Main () {}
	
	
	
}
