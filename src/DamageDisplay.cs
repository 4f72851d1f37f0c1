using UnityEngine;

/// <summary>
/// A damage number shown where a hit landed; timer counts up from the last hit merged into it.
/// </summary>
[System.Serializable]
public class DamageDisplay
{
	public Vector3 pos;
	public float timer;
	public float num;
}
