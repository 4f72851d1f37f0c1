/*
 * Attacks by setting off this object's Explosive and then destroying itself, whatever the target.
 */
using UnityEngine;

[System.Serializable]
public class SuicideMobAttack : MobAttack
{

    public SuicideMobAttack()
	{
	}

    public override void Attack(Transform target)
	{
		((Explosive) GetComponent(typeof(Explosive))).Explode();
		Destroy(gameObject);
	}
}
