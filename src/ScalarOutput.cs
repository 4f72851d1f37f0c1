/*
 * Holds one float, written by LeverEffectable and read by Door to drive motion.
 */
using System;
using UnityEngine;

[Serializable]
public class ScalarOutput : MonoBehaviour
{
	public float output = 0f;
	public virtual void Start () {}
	
	public virtual void Update () {}
	
	public virtual void Main () {}
	
	
	
}
