/*
 * Gives a triggerable action a cooldown. DoAction disarms it, and Update counts time while it is
 * disarmed until resetTime is reached, then re-arms it. Subclasses use actionActive to tell
 * whether firing is allowed.
 */
using System;
using UnityEngine;

[Serializable]
public class Action : MonoBehaviour
{
	protected bool actionActive = true;
	/// <summary>
	/// With the default of infinity the action stays disarmed after its first use. With 0, DoAction
	/// never disarms it.
	/// </summary>
	public float resetTime = Mathf.Infinity;
	protected float timeSinceAction = 0f;
	public virtual void Start () {
	}
	
	public virtual void Update () {
		if(!actionActive){
			if(timeSinceAction >= resetTime){
				actionActive = true;
			} else {
				timeSinceAction += Time.deltaTime;
			}
		}
	}
	public virtual void DoAction () {
		if(actionActive && resetTime != 0){
			actionActive = false;
			timeSinceAction = 0f;
		}
	}
	public virtual void OnDrawGizmos () {
		Gizmos.DrawIcon(transform.position,"action.tif");
	}
	
	public virtual void Main () {}
	
	
	
}
