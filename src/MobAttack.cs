/*
 * Base attack action that AttackMobBehavior calls when damage is due; Attack does nothing unless
 * overridden.
 */
using System;
[System.Serializable]
public class MobAttack : UnityEngine.MonoBehaviour {
	protected Mob mob;

	public virtual void Awake() {
		mob =  ((Mob)this.GetComponent(typeof(Mob)));
	}

	public virtual void Attack(UnityEngine.Transform target){}
}
