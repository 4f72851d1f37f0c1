/*
 * Camera that eases toward a point behind and above a Rigidbody's last fast heading, at distance
 * followDist. It turns straight to a look direction built from its own offset and that heading.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowerCameraOld : MonoBehaviour
{
	public Rigidbody followee;
	public float followDist = 6f;
	public float velocityLook = 1f;
	public float velocityPos = 1f;
	public float maxHeight = 0.8f;
	public float minLookDist = 2f;
	public float speed = 0.1f;
	public virtual void Start () {}
	
	Vector3 lastVelocity = Vector3.forward;
	public virtual void FixedUpdate () {
		// The heading is only taken from speeds above 5, so the camera holds its direction when
		// the body slows.
		if(followee.velocity.magnitude > 5f)
			lastVelocity = followee.velocity;
		Vector3 verticalVector = Vector3.Cross(Vector3.Cross(lastVelocity,Vector3.up),lastVelocity).normalized;
		Vector3 velocityDirection = verticalVector - lastVelocity*velocityPos;
		// Scales the upward part of the behind-and-above vector by maxHeight, then sets its length
		// to followDist.
		velocityDirection = (Vector3.Exclude(verticalVector,velocityDirection) 
		 + Vector3.Project(velocityDirection,verticalVector)*maxHeight).normalized*followDist;
		Vector3 lookDirection = - ( (transform.position - followee.transform.position) + lastVelocity*velocityLook 
		 - lastVelocity.normalized*minLookDist).normalized;
		transform.position = Vector3.Lerp(transform.position,followee.transform.position + velocityDirection,speed*Time.deltaTime);
		// A slerp factor of 1 sets the rotation directly, so only position is smoothed.
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(lookDirection,Vector3.up),1f);
	}
	public virtual void Main () {}
	
	
	
}
