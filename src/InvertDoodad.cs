/*
 * Writes the negation of a boolean input terminal to an output terminal every frame, subject to
 * the output's edge rules.
 */
using System;
using UnityEngine;

[Serializable]
public class InvertDoodad : Doodad
{
	public BooleanValue input = new BooleanValue();
	public BooleanValue output = new BooleanValue();
	public virtual void Update () {
		output.SetVal(!input.GetVal());
	}
	public override void OnDrawGizmos () {
		base.OnDrawGizmos();
		input.DrawConnection(transform.position,true);
		output.DrawConnection(transform.position,false);
	}
}
