/*
 * Copies a boolean input terminal to a separate output terminal every frame, one way only. The
 * output's edge rules decide whether each copy is actually written.
 */
using System;
using UnityEngine;

[Serializable]
public class DiodeDoodad : Doodad
{
	public BooleanValue input = new BooleanValue();
	public BooleanValue output = new BooleanValue();
	public virtual void Update () {
		output.SetVal(input.GetVal());
	}
	public override void OnDrawGizmos () {
		base.OnDrawGizmos();
		input.DrawConnection(transform.position,true);
		output.DrawConnection(transform.position,false);
	}
}
