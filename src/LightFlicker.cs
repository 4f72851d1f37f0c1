/*
 * Each frame, with a one-in-ten chance, flips this object's light between on and off.
 */
using UnityEngine;

[System.Serializable]
public class LightFlicker : MonoBehaviour
{

    public LightFlicker()
	{
	}
	
	public virtual void Update()
	{
		bool val = true;
		if (Random.value > 0.9f)
		{
			if (light.enabled == val)
			{
				light.enabled = false;
			}
			else
			{
				light.enabled = true;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
