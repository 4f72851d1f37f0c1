/*
 * Fires Actions and boolean outputs when a listed object leaves this trigger volume, choosing the
 * forward or backward set by the direction the object was moving. Actions are fired through
 * DoAction, so each one's own cooldown still applies; outputs are set true and never cleared here.
 * Gizmos draw the volume's two end faces from the transform's scale, plus lines to the linked
 * actions.
 */
using System;
using UnityEngine;

[Serializable]
public class Trigger : MonoBehaviour
{
	public Transform[] triggerors;
	public Action[] forwardExitActions;
	public Action[] backwardExitActions;
	public BooleanValue forwardExitOutput;
	public BooleanValue backwardExitOutput;
	public virtual void Start () {}
	
	public virtual void Update () {}
	
	public virtual void OnTriggerExit (Collider other) {
		// Only objects whose transform is in triggerors count. The leaving collider needs a
		// Rigidbody to supply its velocity.
		if(IsTriggeror(other.transform)) {
			float fDot = Vector3.Dot(other.rigidbody.velocity.normalized,transform.forward);
			// A positive dot with forward means the object left moving forward. A zero or negative
			// dot, including one from zero velocity, selects the backward set.
			if(fDot > 0f) {
				Debug.Log("Triggered forward exit action");
				TriggerList(forwardExitActions);
				if(forwardExitOutput != null) {
					forwardExitOutput.SetVal(true);
				}
			} else {
				Debug.Log("Triggered backward exit action");
				TriggerList(backwardExitActions);
				if(backwardExitOutput != null) {
					backwardExitOutput.SetVal(true);
				}
			}
		}
	}
	public virtual bool IsTriggeror (Transform _object) {
		// Linear search by reference; returns false when no entry matches.
		for(int i = 0; i < triggerors.Length; i++) {
			if(triggerors[i] == _object) {
				return true;
			}
		}
		return false;
	}
	public virtual void TriggerList (Action[] list) {
		for(int i = 0; i < list.Length; i++) {
			list[i].DoAction();
		}
	}
	public virtual void OnDrawGizmos () {
		Gizmos.color = Color.magenta;
		Vector3 currentCheckCorner = new Vector3();
		// i takes the values -1 and 1, drawing a rectangle at the back and front faces of a box
		// sized by localScale.
		for(int i = -1; i <= 1; i += 2) {
			currentCheckCorner = transform.position + transform.forward * transform.localScale.z * 0.5f * i;
			Gizmos.DrawLine(currentCheckCorner - transform.right * transform.localScale.x * 0.5f - transform.up * transform.localScale.y * 0.5f,
							currentCheckCorner + transform.right * transform.localScale.x * 0.5f - transform.up * transform.localScale.y * 0.5f);
			Gizmos.DrawLine(currentCheckCorner + transform.right * transform.localScale.x * 0.5f - transform.up * transform.localScale.y * 0.5f,
							currentCheckCorner + transform.right * transform.localScale.x * 0.5f + transform.up * transform.localScale.y * 0.5f);
			Gizmos.DrawLine(currentCheckCorner + transform.right * transform.localScale.x * 0.5f + transform.up * transform.localScale.y * 0.5f,
							currentCheckCorner - transform.right * transform.localScale.x * 0.5f + transform.up * transform.localScale.y * 0.5f);
			Gizmos.DrawLine(currentCheckCorner - transform.right * transform.localScale.x * 0.5f + transform.up * transform.localScale.y * 0.5f,
							currentCheckCorner - transform.right * transform.localScale.x * 0.5f - transform.up * transform.localScale.y * 0.5f);
		}
		Gizmos.DrawIcon(transform.position,"trigger.tif");
		// Both output wires are drawn from the centre of the back face.
		forwardExitOutput.DrawConnection(transform.position-transform.forward*transform.localScale.z/2f,false);
		backwardExitOutput.DrawConnection(transform.position-transform.forward*transform.localScale.z/2f,false);
	}
	public virtual void OnDrawGizmosSelected () {
		Gizmos.color = new Color(1,1,1,0.3f);
		for(int i = 0; i < forwardExitActions.Length; i++) {
			// Forward actions are linked from the front face and backward ones from the back face.
			Gizmos.DrawLine(transform.position + transform.forward*transform.localScale.z/2f,forwardExitActions[i].transform.position);
		}
		for(int i = 0; i < backwardExitActions.Length; i++) {
			Gizmos.DrawLine(transform.position + -transform.forward*transform.localScale.z/2f,backwardExitActions[i].transform.position);
		}
	}
	
	public virtual void Main () {}
	
	
	
}
