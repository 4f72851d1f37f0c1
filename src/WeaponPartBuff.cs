using UnityEngine;

/// <summary>
/// Attachable behaviour on a weapon part; WeaponPart forwards every collision to each buff on its
/// object.
/// </summary>
public class WeaponPartBuff : MonoBehaviour {
	
	//params for any buff
	public WeaponSegment weapon;
	//---------

	// Use this for initialization
	public virtual void Begin () {
		
	}
	
	public virtual void End() {
		
	}
	
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	//events
	
	public virtual void PartCollision(GameObject other, Vector3 pos, Vector3 dir, float force) {
		
	}
	
}
