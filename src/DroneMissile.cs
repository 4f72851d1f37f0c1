/*
 * Drives a missile that plays its launch sound, then explodes and destroys itself on touching
 * solid non-Mob geometry or when its own Effectable health runs out. It needs Explosive and
 * Effectable on the same object.
 */
using UnityEngine;

[System.Serializable]
public class DroneMissile : MonoBehaviour
{
	public AudioClip startSound;

    public DroneMissile()
	{
	}
	
	public virtual void Start()
	{
		if (startSound != null)
		{
			if (GetComponent(typeof(AudioSource)) == null)
			{
				gameObject.AddComponent(typeof(AudioSource));
			}
			((AudioSource) GetComponent(typeof(AudioSource))).PlayOneShot(startSound);
		}
	}
	
	public virtual void OnTriggerEnter(Collider coll)
	{
		// Trigger volumes and Mob colliders are passed through.
		if (coll.gameObject.GetComponent(typeof(Mob)) != null || coll.isTrigger)
		{
			return;
		}
		((Explosive) GetComponent(typeof(Explosive))).Explode();
		Destroy(gameObject);
	}
	
	public virtual void Update()
	{
		if (((Effectable) GetComponent(typeof(Effectable))).health <= 0)
		{
			((Explosive) GetComponent(typeof(Explosive))).Explode();
			Destroy(gameObject);
		}
	}
	
	public virtual void Main()
	{
	}
}
