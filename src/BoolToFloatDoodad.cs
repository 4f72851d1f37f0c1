/*
 * Maps a boolean input to one of two configurable floats and writes the result to a float output
 * every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class BoolToFloatDoodad : Doodad
{
	public BooleanValue input = new BooleanValue();
	public FloatValue output = new FloatValue();
	/// <summary>
	/// The defaults map true to 0 and false to 1, an inverted mapping unless they are changed.
	/// </summary>
	public float trueValue = 0f;
	public float falseValue = 1f;
	public virtual void Update () {
		output.SetVal(input.GetVal() ? trueValue : falseValue);
	}
	public override void OnDrawGizmos () {
		base.OnDrawGizmos();
		input.DrawConnection(transform.position,true);
		output.DrawConnection(transform.position,false);
	}
}
