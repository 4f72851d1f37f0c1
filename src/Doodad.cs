/*
 * Base component for graph nodes; it only marks the node's position in the scene view with an
 * icon.
 */
using System;
using UnityEngine;

[Serializable]
public class Doodad : MonoBehaviour
{
	public virtual void OnDrawGizmos () {
		Gizmos.DrawIcon(transform.position,"doodad.tif");
	}
	
	
}
