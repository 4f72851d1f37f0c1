/*
 * Sets a boolean output to true while a float input lies strictly between minValue and maxValue.
 */
using System;
using UnityEngine;

[Serializable]
public class InputInRangeDoodad : Doodad
{
	public FloatValue input = new FloatValue();
	public BooleanValue output = new BooleanValue();
	public float minValue = 0.9f;
	public float maxValue = 1f;
	public bool onlyOutputWhenTrue = true;
	public virtual void Update () {
		// Both bounds are exclusive, so with the defaults an input of exactly 1 is out of range.
		if(input.GetVal() > minValue && input.GetVal() < maxValue) {
			output.SetVal(true);
		} else if(!onlyOutputWhenTrue) {
			output.SetVal(false);
		}
	}
	public override void OnDrawGizmos () {
		base.OnDrawGizmos();
		input.DrawConnection(transform.position,true);
		output.DrawConnection(transform.position,false);
	}
}
