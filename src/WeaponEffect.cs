/*
 * Describes one hit as data: force, slicing, shock and fire amounts with the attacker's
 * allegiancies, plus the list of Effectables already reached, which a shock chain shares.
 * AllegiancyList turns the attacker's list and the target's list into the resistance that
 * Effectable.DoEffect subtracts from 1.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class WeaponEffect
{
	public Transform sender;
	
	public WeaponEffect original;
	
	public Vector3 force = Vector3.zero;
	
	public float slicing;
	
	public AllegiancyList allegiancies = new AllegiancyList();
	
	public float shock;
	
	public float shockSpread;
	
	public Vector3 shockSpeed = Vector3.zero;
	
	public float fire;
	
	public List<Effectable> effected = new List<Effectable>();
}

[System.Serializable]
public class AllegiancyList
{
	public Allegiance[] allied = new Allegiance[0];

    public AllegiancyList()
	{
	}
	
	public virtual float GetAllegiance(string name)
	{
		foreach (Allegiance allegiance in allied)
		{
			// The first entry with a matching name wins, and no match counts as 0.
			if (allegiance.name == name)
			{
				return allegiance.percentage;
			}
		}
		return 0;
	}
	
	public virtual float GetAllegiance(Allegiance other)
	{
		foreach (Allegiance allegiance in allied)
		{
			if (allegiance.name == other.name)
			{
				return allegiance.percentage;
			}
		}
		return 0;
	}
	
	public virtual float GetAffiliation(AllegiancyList creed)
	{
		float percentage = 0;
		if (creed.allied != null)
		{
			foreach (Allegiance allegiance in creed.allied)
			{
				// Each match closes part of the remaining gap: 0.5 and 0.5 combine to 0.75, and
				// any match of 1 makes the total 1.
				percentage += (1 - percentage) * GetAllegiance(allegiance);
			}
		}
		return percentage;
	}
}

[System.Serializable]
public class Allegiance
{
	public string name;
	
	public float percentage = 1;

    public Allegiance()
	{
	}
}
