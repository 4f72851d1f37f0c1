/*
 * Holds a single bool that BoolLatchAction sets to true; nothing here resets it.
 */
using System;
using UnityEngine;

[Serializable]
public class BoolOutput : MonoBehaviour
{
	public bool output = false;
	public virtual void Start () {}
	
	public virtual void Update () {}
	
	public virtual void Main () {}
	
	
	
}
