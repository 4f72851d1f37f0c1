/*
 * Records the up direction at Start, then each physics step slerps back toward it by twice the
 * step time, for example 4% at 0.02 seconds.
 */
using UnityEngine;

[System.Serializable]
public class RotationCorrection : MonoBehaviour
{
	public Vector3 startingUp;

    public RotationCorrection()
	{
		
	}
	
	public virtual void Start()
	{
		startingUp = transform.up;
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void FixedUpdate()
	{
		transform.up = Vector3.Slerp(transform.up, startingUp, Time.deltaTime * 2);
	}
	
	public virtual void Main()
	{
	}
}
