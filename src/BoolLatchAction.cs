/*
 * Action that latches the BoolOutput on the same object to true when fired.
 */
using System;
using UnityEngine;

[Serializable]
public class BoolLatchAction : Action
{
	/// <summary>
	/// The output is set before the base cooldown logic runs, whether or not the action is
	/// currently armed.
	/// </summary>
	public override void DoAction () {
		((BoolOutput)GetComponent(typeof(BoolOutput))).output = true;
		base.DoAction();
	}
	public override void OnDrawGizmos () {
		Gizmos.DrawIcon(transform.position,"action.tif");
		Gizmos.color = Color.magenta;
	}
}
