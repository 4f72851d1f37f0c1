/*
 * Places this object along a chain of waypoint transforms according to a 0-to-1 input,
 * interpolating position and rotation between neighbouring waypoints. It moves the attached
 * Rigidbody when there is one, otherwise the transform. Gizmos draw the path and its points.
 */
using System;
using UnityEngine;

[Serializable]
public class SlideObjectDoodad : Doodad
{
	public Transform[] positions = new Transform[0];
	public FloatValue input = new FloatValue();
	public virtual void Update () {
		float normVal = input.GetVal();
		// Input is expected in 0..1, with at least one waypoint. With 3 positions and input 0.75,
		// unNormVal is 1.5, so indexVal 1 and leftOverVal 0.5 give a point halfway between
		// positions[1] and positions[2].
		float unNormVal = (positions.Length-1)*normVal; 
		int indexVal = (int)Mathf.Floor(unNormVal);
		float leftOverVal = unNormVal - indexVal;
		Vector3 newPos = new Vector3();
		Quaternion newRot = new Quaternion();
		// An input of exactly 1 lands on the last index, which has no following waypoint, so the
		// last pose is used directly.
		if(indexVal!=positions.Length-1) {
			newPos = Vector3.Lerp(positions[indexVal].position,positions[indexVal+1].position,leftOverVal);
			newRot = Quaternion.Slerp(positions[indexVal].rotation,positions[indexVal+1].rotation,leftOverVal);
		} else {
			newPos = positions[indexVal].position;
			newRot = positions[indexVal].rotation;
		}
		if(rigidbody) {
			rigidbody.MovePosition(newPos);
			rigidbody.MoveRotation(newRot);
		} else {
			transform.position = newPos;
			transform.rotation = newRot;
		}
	}
	public override void OnDrawGizmos () {
		base.OnDrawGizmos();
		input.DrawConnection(transform.position,true);
		Gizmos.color = Color.green;
		Color lineColor = Gizmos.color;
		lineColor.a = 0.4f;
		Gizmos.color = lineColor;
		// Each segment is drawn with a point icon at its start. The loop stops one short, so the
		// last point gets its icon below.
		for(int i = 0; i < positions.Length-1; i++) {
			Gizmos.DrawLine(positions[i].position,positions[i+1].position);
			Gizmos.DrawIcon(positions[i].position,"point.tif");
		}
		if(positions.Length > 0) {
			Gizmos.DrawIcon(positions[positions.Length-1].position,"point.tif");
		}
	}
	public virtual void OnDrawGizmosSelected () {
		Gizmos.color = Color.green;
		for(int i = 0; i < positions.Length-1; i++) {
			Gizmos.DrawLine(positions[i].position,positions[i+1].position);
		}
	}
}
