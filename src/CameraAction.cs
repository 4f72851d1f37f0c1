/*
 * Moves the assigned camera to this object's position, facing and field of view when the action
 * fires, and draws an editor icon and facing line.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraAction : Action
{
	public CameraControl cam;
	public float fieldOfView = 30;
	public float animationSpeed = 0.01f;

	public override void DoAction()
	{
		if (actionActive && cam != null)
			cam.MoveCamera(transform.position, transform.forward, fieldOfView, animationSpeed);
		// The base action runs even when inactive or when no camera is set.
		base.DoAction();
	}

	public override void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "action.tif", false);

		Gizmos.color = Color.magenta;
		Gizmos.DrawLine(transform.position, transform.position + transform.forward * 3);
	}
}
