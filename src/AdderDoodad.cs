/*
 * Graph node that adds two float inputs and writes the sum to its output terminal every frame,
 * optionally as a per-frame amount.
 */
using System;
using UnityEngine;

[Serializable]
public class AdderDoodad : Doodad
{
	public FloatValue inputA = new FloatValue();
	public FloatValue inputB = new FloatValue();
	public FloatValue output = new FloatValue();
	public bool timeScaled = false;
	public virtual void Update () {
		float val = inputA.GetVal() + inputB.GetVal();
		// Scaling by deltaTime turns the sum into a per-frame amount: inputs 2 and 3 at 0.02 s per
		// frame give 0.1.
		if (timeScaled) {
			val *= Time.deltaTime;
		}
		output.SetVal(val);
	}
	public override void OnDrawGizmos () {
		base.OnDrawGizmos();
		inputA.DrawConnection(transform.position,true);
		inputB.DrawConnection(transform.position,true);
		output.DrawConnection(transform.position,false);
	}
}
