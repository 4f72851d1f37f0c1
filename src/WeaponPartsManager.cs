/*
 * Holds inspector data for the available weapon parts. Each WeaponPartInfo holds display text,
 * price, unlock price, a placement rectangle, the prefab to build and an ability name. Each also
 * carries connectors, given as two end points and a width. WeaponPartsManager only exposes the
 * array and has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class WeaponPartConnector {
	public bool enabled = true;
	public float width = 1;
	public Vector2 posA = Vector2.zero;
	public Vector2 posB = Vector2.zero;
}

[System.Serializable]
public class WeaponPartInfo {
	public string name = string.Empty;
	public string description = string.Empty;
	public float scale = 1.0f;
	public Texture image;
	
	public int cost;
	
	public int unlockCost;
	
	/// <summary>
	/// Defaults to a unit square centred on the part's origin, from -0.5 to 0.5 on each axis.
	/// </summary>
	public Rect area = new Rect(-0.5f,-0.5f,1,1);
	
	public WeaponPart prefab;
	
	public bool defaultLocked = false;
	
	public bool listed = true;
	public bool isGold;
	
	/// <summary>
	/// Sized for four connectors per part.
	/// </summary>
	public WeaponPartConnector[] connectors = new WeaponPartConnector[4];
	
	public bool hasAbility = false;
	public string abilityName = string.Empty;
}


public class WeaponPartsManager : MonoBehaviour {

	public WeaponPartInfo[] parts;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
