/*
 * Keeps a current waypoint for the mob and offers obstacle-aware walk directions. Starting at
 * Start, UpdatePathfinding runs once per second. It either asks the current AiBeacon for a better
 * next step toward the target or, with no waypoint, asks the scene's AiController for a beacon in
 * sight. WalkMobBehavior steers toward currentWaypoint, and FleeMobBehavior uses GetWalkDirection.
 */
using System;
[System.Serializable]
public class MobPathfinding : UnityEngine.MonoBehaviour {
	public UnityEngine.Transform currentWaypoint;
	private AiController aiControl;
	private Mob mob;

	public float avoidanceSize = 2.0f;
	public int mask = 768;

	public virtual void Awake() {
		mob = ((Mob)this.GetComponent(typeof(Mob)));
		aiControl =  ((AiController)UnityEngine.Object.FindObjectOfType(typeof(AiController)));
	}

	public virtual void Start() {
		this.InvokeRepeating("UpdatePathfinding", 0.0f, 1.0f);
	}
	
	public virtual void Update() {
	}

	public virtual void UpdatePathfinding() {
		if (mob.target == null)
			return;
		if (currentWaypoint != null) {
			// Once the target itself is the waypoint, no beacon is consulted; it is only checked
			// for blocking below.
			if (currentWaypoint != mob.target) {
				UnityEngine.Transform newWaypoint = ((AiBeacon)currentWaypoint.GetComponent(typeof(AiBeacon))).GetIdealPath(mob.target);
				UnityEngine.Debug.DrawLine(this.transform.position, newWaypoint.position, UnityEngine.Color.gray, 1);
				// The proposed step is taken only if the straight line to it is clear on mask.
				if (!UnityEngine.Physics.Linecast(this.transform.position, newWaypoint.position, mask))
					currentWaypoint = newWaypoint;
			}
			UnityEngine.Debug.DrawLine(this.transform.position, currentWaypoint.position, UnityEngine.Color.green, 1);
			// A blocked waypoint is dropped, so the next tick searches for a visible beacon
			// afresh.
			if (UnityEngine.Physics.Linecast(this.transform.position, currentWaypoint.position, mask)) {
				currentWaypoint = null;
			}
		} else {
			AiBeacon newWaypoint = aiControl.FindBeaconInSight(this.transform.position);
			if (newWaypoint != null)
				currentWaypoint = newWaypoint.transform;
			else
				currentWaypoint = null;
		}
	}

	public virtual UnityEngine.Vector3 GetWalkDirection(UnityEngine.Vector3 dir, float length) {
		UnityEngine.RaycastHit hit;
		// Returns an offset from the mob, not a unit vector. On a hit it slides along the surface
		// and pushes out by avoidanceSize. E.g. dir (0.6,0,0.8), wall 5 away with normal (0,0,-1),
		// avoidanceSize 2: invDir is (1,0,0) and the result is (3,0,4)+(5,0,0)+(0,0,-2) = (8,0,2).
		// A head-on hit gives a zero invDir, leaving a point in front of the wall.
		if (UnityEngine.Physics.Raycast(this.transform.position, dir, out hit, length, mob.layerMask)) {
			float dist = UnityEngine.Vector3.Distance(hit.point, this.transform.position);
			UnityEngine.Vector3 invDir = UnityEngine.Vector3.Exclude(hit.normal, dir).normalized;
			UnityEngine.Vector3 otherPos = ((hit.point + invDir * dist + hit.normal * this.avoidanceSize) - this.transform.position);
			
			return otherPos;
			
		} else
			return dir * length;
	}
}
