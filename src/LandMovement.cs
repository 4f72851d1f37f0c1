/*
 * Keeps a rigidbody standing on ground. Each physics step it casts from legsStart along gravity
 * and takes the nearest usable hit as ground. It then steers the body's velocity, measured
 * relative to that ground, toward the requested run velocity with a fixed friction force.
 * isStanding and legsCast are rewritten on every step.
 */
using UnityEngine;

[System.Serializable]
public class LandMovement : MonoBehaviour
{
	public Vector3 legsStart = Vector3.zero;
	
	public float legsLength = 70f;
	
	public float standLength = 2.5f;
	
	public RaycastHit legsCast;
	
	public bool isStanding;
	
	public Vector3 legsSpeed = Vector3.zero;
	
	public float running = 1f;
	
	public float runSpeed = 1f;
	
	public Vector3 groundMovement = Vector3.zero;
	
	public float groundFriction = 20;

	private int mask = 256;

    public virtual void Update()
	{
		
	}
	
	public virtual void FixedUpdate()
	{
		RaycastHit[] hits = Physics.RaycastAll(transform.TransformPoint(legsStart), Physics.gravity.normalized, legsLength);
		float closest = legsLength;
		isStanding = false;
		int i;
		for (i = 0; i < hits.Length; ++i)
		{
			RaycastHit hit = hits[i];
			Debug.DrawLine(transform.TransformPoint(legsStart), hit.point, Color.gray, 1f);
			// Sword, weapon part and trigger colliders never count as ground, and only a hit
			// nearer than the best so far replaces it.
			if (hit.distance >= closest || hit.transform.GetComponent(typeof(SwordDynamics)) != null || hit.transform.GetComponent(typeof(WeaponPart)) != null || hit.collider.isTrigger)
			{
				continue;
			}
			closest = hit.distance;
			legsCast = hit;
			isStanding = true;
		}
		if (isStanding)
		{
			// Cancels gravity and velocity along the ground normal, then snaps the body so that
			// the legs start standLength above the hit point.
			rigidbody.AddForce((Vector3.Project(rigidbody.velocity, legsCast.normal) + Physics.gravity) * rigidbody.mass * -1f);
			rigidbody.position = legsCast.point - transform.TransformDirection(legsStart) - (standLength * Physics.gravity.normalized);
			if (legsCast.collider.GetComponent(typeof(Rigidbody)) != null)
			{
				// On a moving rigidbody, movement is measured against the ground's own velocity at
				// the contact point.
				groundMovement = rigidbody.velocity - legsCast.rigidbody.GetPointVelocity(legsCast.point);
			}
			else
			{
				groundMovement = rigidbody.velocity;
			}
			// The push always has magnitude groundFriction times mass. With legsSpeed (1,0,0),
			// running 1, runSpeed 5 and movement (2,0,0), it points toward +x.
			rigidbody.AddForce((-(groundMovement - ((legsSpeed.normalized * running) * runSpeed))).normalized * groundFriction * rigidbody.mass);
		}
	}
	
	public virtual void Main()
	{
	}
}
