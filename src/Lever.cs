/*
 * Holds an amountRotated value; the component has no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class Lever : MonoBehaviour
{
	public float amountRotated = 0f;
	public virtual void Start () {}
	
	public virtual void Update () {}
	
	public virtual void Main () {}
	
	
	
}
