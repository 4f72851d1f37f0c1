/*
 * An empty component whose Start, Update and Main methods do nothing.
 */
using UnityEngine;

[System.Serializable]
public class HealthSystem : MonoBehaviour
{

    public HealthSystem()
	{
	}
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void Main()
	{
	}
}
