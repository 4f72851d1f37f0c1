/*
 * Fires a DroneMissile prefab from 3 units ahead of this object, aimed at the target, at any
 * distance.
 */
using UnityEngine;

[System.Serializable]
public class RangedMobAttack : MobAttack
{
	public Transform DroneMissile;

    public override void Attack(Transform target)
	{
		Instantiate(DroneMissile, transform.position + (transform.forward * 3), Quaternion.LookRotation((target.position - transform.position).normalized, Vector3.up));
	}
}
