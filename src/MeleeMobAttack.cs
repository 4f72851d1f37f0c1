/*
 * Hits the target's Effectable with flat slicingModifier damage and a push toward mob.target, but
 * only when the target is within attackRange.
 */
using UnityEngine;

[System.Serializable]
public class MeleeMobAttack : MobAttack
{
	public float forceModifier = 1;
	
	public float slicingModifier = 1;
	
	public float attackRange;

    public override void Attack(Transform target)
	{
		if (Vector3.Distance(target.position, transform.position) > attackRange)
		{
			return;
		}
		if (target.GetComponent(typeof(Effectable)) != null)
		{
			WeaponEffect effect = new WeaponEffect();
			// The direction is normalized, so the push length equals forceModifier.
			effect.force = (mob.target.position - transform.position).normalized * forceModifier;
			effect.slicing = slicingModifier;
			((Effectable) target.GetComponent(typeof(Effectable))).DoEffect(effect);
		}
	}
}
