/*
 * Outputs a sawtooth from 0 to outputMult that advances while its running input is true and holds
 * while it is false.
 */
using System;
using UnityEngine;

[Serializable]
public class TimerDoodad : Doodad
{
	public BooleanValue runningInput = new BooleanValue();
	public FloatValue output = new FloatValue();
	
	public float timerForOneCycle = 1f;
	public float outputMult = 1f;
	
	public float timer = 0f;
	
	public virtual void Update () {
		if(runningInput.GetVal()){
			// Advances by deltaTime/timerForOneCycle and wraps at 1: with timerForOneCycle 2 and
			// half-second frames it rises 0.25 per frame and wraps every 2 seconds.
			timer = Mathf.Repeat(timer + Time.deltaTime/timerForOneCycle,1f);
		}
		output.SetVal(timer*outputMult);
	}
	public override void OnDrawGizmos () {
		base.OnDrawGizmos();
		runningInput.DrawConnection(transform.position,true);
		output.DrawConnection(transform.position,false);
	}
}
