/*
 * Base component for value terminals; it only marks the terminal's position with an icon.
 */
using System;
using UnityEngine;

[Serializable]
public class ValueTerminal : MonoBehaviour
{
	public virtual void OnDrawGizmos () {
		Gizmos.DrawIcon(transform.position,"value.tif");
	}
	
	public virtual void Main () {}
	
	
	
}
