/*
 * Writes to its output only when the boolean input changes: true on a rising edge and false on a
 * falling edge, each enabled by its own flag.
 */
using System;
using UnityEngine;

[Serializable]
public class ShortPulseDoodad : Doodad
{
	public BooleanValue input = new BooleanValue();
	public BooleanValue output = new BooleanValue();
	public bool fireOnTrue = true;
	public bool fireOnFalse = true;
	/// <summary>
	/// Starts false, so an input that is already true on the first frame counts as a rising edge.
	/// </summary>
	public bool lastInput = false; 
	public virtual void Update () {
		bool newInput = input.GetVal();
		if(fireOnTrue) {
			if(!lastInput) {
				if(newInput) {
					output.SetVal(true);
				}
			}
		}
		if(fireOnFalse) {
			if(lastInput) {
				if(!newInput) {
					output.SetVal(false);
				}
			}
		}
		lastInput = newInput;
	}
	public override void OnDrawGizmos () {
		base.OnDrawGizmos();
		input.DrawConnection(transform.position,true);
		output.DrawConnection(transform.position,false);
	}
}
