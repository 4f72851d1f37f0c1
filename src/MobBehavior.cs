/*
 * Base for the behaviors a Mob runs in order: Awake caches the Mob, and by default the behavior
 * never claims a frame.
 */
using System;
[System.Serializable]
public class MobBehavior : UnityEngine.MonoBehaviour {
	protected Mob mob;

	public virtual void Awake() {
		mob =  ((Mob)this.GetComponent(typeof(Mob)));
	}
	
	public virtual bool DoActiveBehavior() {
		return false;
	}

	public virtual void DoPassiveBehavior() {}
}
