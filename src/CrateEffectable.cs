/*
 * Makes a crate that, once Effectable calls Death, removes itself and spawns its effect prefab in
 * its place.
 */
using UnityEngine;

[System.Serializable]
public class CrateEffectable : Effectable
{
	public Transform effect;

    public CrateEffectable()
	{
	}
	
	public override void Death()
	{
		Destroy(gameObject);
		Instantiate(effect, transform.position, Quaternion.identity);
	}
}
