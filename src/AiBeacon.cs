/*
 * Beacons track transforms and route toward them. Each FixedUpdate, a beacon linecasts to every
 * tracked object; a clear line gives the straight distance. A blocked line gives the smallest
 * neighbour distance plus the gap to that neighbour, and that neighbour becomes the referer.
 * Repeated over frames, this lets distances spread outward through the beacon graph built by
 * UpdateMeta. GetIdealPath then gives the next transform to head for.
 */
using UnityEngine;
using UnityScript.Lang;

public class Tracker {
	public Transform obj;
	public bool los;
	public AiBeacon referer;
	/// <summary>
	/// Infinity marks an object with no known route, so any finite neighbour sum beats it.
	/// </summary>
	public float dist = Mathf.Infinity;
}

public class AiBeacon : MonoBehaviour {
	
	public AiBeacon[] adjacencies;
	
	public Array trackers = new Array();
	
	private AiController control;
	
	/// <summary>
	/// Only colliders on layers 8 and 9 block sight, both for tracking and for adjacency.
	/// </summary>
	private int layerMask = (1 << 8)|(1 << 9);
	
	public virtual void Awake() {
		control = GameObject.FindObjectOfType(typeof(AiController)) as AiController;
	}
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	public virtual void FixedUpdate () {
		for(var i = 0; i < trackers.length; i++) {
			var tracker = trackers[i] as Tracker;
			
			if(tracker.obj == null) {
				trackers.RemoveAt(i);
				continue;
			}
			
			tracker.los = !Physics.Linecast(transform.position, tracker.obj.position, layerMask);
			
			if(tracker.los) {
				tracker.dist = Vector3.Distance(transform.position, tracker.obj.position);
				Debug.DrawLine(transform.position, tracker.obj.position, Color.red);
				tracker.referer = null;
			} else {
				// Resetting first makes each frame recompute the best route rather than keep a
				// stale one.
				tracker.dist = Mathf.Infinity;
				tracker.referer = null;
				
				for(var j = 0; j < adjacencies.Length; j++) {
					var otherTracker = adjacencies[j].FindTracker(tracker.obj);
					var dist = Vector3.Distance(transform.position, adjacencies[j].transform.position);
					
					// Example: a neighbour tracker at distance 5 and a neighbour 3 units away give
					// 8, which replaces a current 10.
					if(otherTracker.dist+dist < tracker.dist) {
						tracker.dist = otherTracker.dist+dist;
						tracker.referer = adjacencies[j];
					}
				}
			}
			
			trackers[i] = tracker;
		}
	}
	
	//------------------------
	
	public virtual void UpdateMeta() {
		// The controller is looked up again here so this works even before Awake has run.
		control = GameObject.FindObjectOfType(typeof(AiController)) as AiController;
		var beacons = control.beacons;
		var newAdjacencies = new Array();
		for(var i = 0; i < beacons.Length; i++) {
			// Any beacon with an unblocked line of sight becomes an adjacency, whatever its
			// distance.
			if(!Physics.Linecast(transform.position, beacons[i].transform.position, layerMask)) {
				newAdjacencies.Add(beacons[i]);
			}
		}
		
		adjacencies = new AiBeacon[newAdjacencies.length];
		for(var i = 0; i < newAdjacencies.length; i++) {
			adjacencies[i] = newAdjacencies[i] as AiBeacon;
			
			Debug.DrawLine(transform.position, adjacencies[i].transform.position, Color.cyan, 10);
		}
	}
	
	//------------------------
	
	public virtual void TrackObject(Transform obj) {
		// Duplicates are ignored, so each object has at most one tracker per beacon.
		var i = FindTrackerInd(obj);
		if(i == -1) {
			var newTracker = new Tracker();
			
			newTracker.obj = obj;
			
			trackers.Add(newTracker);
		}
	}
	
	public virtual void UntrackObject(Transform obj) {
		var i = FindTrackerInd(obj);
		if(i != -1) {
			trackers.RemoveAt(i);
		}	
	}
	
	public virtual int FindTrackerInd(Transform obj) {
		for(var i = 0; i < trackers.length; i++) {
			if((trackers[i] as Tracker).obj == obj) {
				return i;
			}
		}
		return -1;
	}
	
	public virtual Tracker FindTracker(Transform obj) {
		for(var i = 0; i < trackers.length; i++) {
			if((trackers[i] as Tracker).obj == obj) {
				return trackers[i] as Tracker;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns null for a null or untracked target, the target itself when visible, the referer's
	/// transform when routed, and this beacon when nothing is known.
	/// </summary>
	public virtual Transform GetIdealPath(Transform target) {
		if(target == null) {
			return null;
		} else {
			var tracker = FindTracker(target);
			if(tracker != null) {
				if(tracker.los) {
					return tracker.obj;
				} else if(tracker.referer != null) {
					return tracker.referer.transform;
				} else {
					return transform;
				}
			} else {
				return null;
			}
		}
	}
	
	//------------------------
	
	public virtual void OnDrawGizmos() {	
		Gizmos.DrawIcon(transform.position, "aipolypoint.tif", false);				
	}
}
