/*
 * Damages any Effectable staying inside this trigger at damage per second of contact, and sets its
 * fire to at least fire.
 */
using UnityEngine;

[System.Serializable]
public class DamageOnCollide : MonoBehaviour
{
	public float damage = 1f;
	
	public float fire;

    public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void OnTriggerStay(Collider other)
	{
		Effectable effectable = ((Effectable) other.GetComponent(typeof(Effectable)));
		if (effectable == null)
		{
			return;
		}
		WeaponEffect effect = new WeaponEffect();
		effect.force = Vector3.zero;
		// Scaling by deltaTime makes damage a rate, so damage 1 held for one second totals 1.
		effect.slicing = damage * Time.deltaTime;
		effect.fire = fire;
		effectable.DoEffect(effect);
	}
	
	public virtual void Main()
	{
	}
}
