/*
 * Holds a position, a direction and a force value as plain serializable data.
 */
using System;
[System.Serializable]
public class WeaponPartCollision {
	public UnityEngine.Vector3 pos;
	public UnityEngine.Vector3 dir;
	public float force;
}
