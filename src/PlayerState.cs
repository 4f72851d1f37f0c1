/*
 * Holds the player's credits, unlocks and weapon designs, and snapshots them into in-memory
 * checkpoints. Each weapon is a list of part configs. SaveState and LoadState deep-copy weapons
 * and credits, so a checkpoint and the live state never share part objects. LoadCheckpoint
 * restores the last snapshot or, if there is none, resets to defaults with a three-part starting
 * weapon. Both paths end by calling control.workshop.ResetState.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StateSave
{
	public List<WeaponConfig> weapons;
	
	public int credits;
	
	public bool[] levelsUnlocked;
	
	public bool[] partsUnlocked;

    public StateSave()
	{
		weapons = new List<WeaponConfig>();
	}
}

[System.Serializable]
public class WeaponConfig
{
	public List<WeaponPartConfig> parts;

    public WeaponConfig()
	{
		parts = new List<WeaponPartConfig>();
	}
}

[System.Serializable]
public class WeaponPartConfig
{
	public Vector2 pos;
	
	public float rotation;
	
	public int type;
	
	/// <summary>
	/// Four connection slots, each starting at -1, the value ResetConnections restores.
	/// </summary>
	public int[] connected;
	
	public int abilityButton;

    public WeaponPartConfig()
	{
		pos = Vector2.zero;
		type = -1;
		connected = new int[4];
		for (int i = 0; i < 4; ++i)
		{
			connected[i] = -1;
		}
	}
	
	public virtual void ResetConnections()
	{
		for (int i = 0; i < 4; ++i)
		{
			connected[i] = -1;
		}
	}

	/// <summary>
	/// MemberwiseClone, with its own copy of the connected array, so editing connections on one
	/// leaves the other.
	/// </summary>
	internal WeaponPartConfig Copy()
	{
		WeaponPartConfig copy = (WeaponPartConfig) MemberwiseClone();
		copy.connected = (int[]) connected.Clone();
		return copy;
	}
}

[System.Serializable]
public class PlayerState : MonoBehaviour
{
	GameController control;
	
	public List<WeaponConfig> weapons;
	
	public int credits;
	
	public bool[] levelsUnlocked;
	
	public bool[] partsUnlocked;
	
	StateSave lastSave;

    public PlayerState()
	{
		weapons = new List<WeaponConfig>();
	}
	
	public virtual void Awake()
	{
		control = ((GameController) GetComponent(typeof(GameController)));
		// The unlock arrays take their lengths from the LevelManager and WeaponPartsManager on
		// this object. ResetState indexes them by control.levels and control.parts, so those must
		// be no longer.
		levelsUnlocked = new bool[((LevelManager) GetComponent(typeof(LevelManager))).levels.Length];
		partsUnlocked = new bool[((WeaponPartsManager) GetComponent(typeof(WeaponPartsManager))).parts.Length];
	}
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void LoadCheckpoint()
	{
		Debug.Log(lastSave != null);
		if (lastSave != null)
		{
			LoadState(lastSave);
		}
		else
		{
			// No checkpoint has been saved yet, so start from defaults.
			ResetState();
		}
	}
	
	public virtual void SaveCheckpoint()
	{
		// Only one checkpoint is kept, and a new save replaces the last.
		lastSave = SaveState();
	}
	
	public virtual void LoadState(StateSave save)
	{
		Debug.Log("Loading Save...");
		weapons = new List<WeaponConfig>();
		int i;
		for (i = 0; i < save.weapons.Count; ++i)
		{
			WeaponConfig thisWeapon = new WeaponConfig();
			thisWeapon.parts = new List<WeaponPartConfig>();
			for (int ii = 0; ii < save.weapons[i].parts.Count; ++ii)
			{
				thisWeapon.parts.Add(save.weapons[i].parts[ii].Copy());
			}
			weapons.Add(thisWeapon);
		}
		// Only weapons and credits are restored; the unlock arrays are neither saved nor loaded.
		credits = save.credits;
		control.workshop.ResetState();
	}
	
	public virtual StateSave SaveState()
	{
		Debug.Log("Saving...");
		StateSave save = new StateSave();
		int i;
		for (i = 0; i < weapons.Count; ++i)
		{
			WeaponConfig thisWeapon = new WeaponConfig();
			thisWeapon.parts = new List<WeaponPartConfig>();
			for (int ii = 0; ii < weapons[i].parts.Count; ++ii)
			{
				thisWeapon.parts.Add(weapons[i].parts[ii].Copy());
			}
			save.weapons.Add(thisWeapon);
		}
		save.credits = credits;
		return save;
	}
	
	public virtual void ResetState()
	{
		// Defaults are 20 credits, levels unlocked per defaultUnlocked, and parts unlocked unless
		// defaultLocked.
		credits = 20;
		int i = 0;
		for (i = 0; i < control.levels.levels.Length; ++i)
		{
			levelsUnlocked[i] = control.levels.levels[i].defaultUnlocked;
		}
		for (i = 0; i < control.parts.parts.Length; ++i)
		{
			partsUnlocked[i] = !control.parts.parts[i].defaultLocked;
		}
		weapons = new List<WeaponConfig>();
		// CreateStartingWeapon fills weapons[0], so this empty weapon must be added first.
		weapons.Add(new WeaponConfig());
		CreateStartingWeapon();
		control.workshop.ResetState();
	}
	
	public virtual void CreateStartingWeapon()
	{
		Debug.Log("Resetting state");
		List<WeaponPartConfig> parts = weapons[0].parts;
		Vector2 startPos = Vector2.zero;
		WeaponPartConfig part = new WeaponPartConfig();
		part.type = 0;
		part.pos = startPos;
		parts.Add(part);
		part = new WeaponPartConfig();
		part.type = 1;
		// The parts stack along y at 0, 2.15 and 4.41, unrotated and unconnected.
		part.pos = startPos + new Vector2(0, 2.15f);
		parts.Add(part);
		part = new WeaponPartConfig();
		part.type = 3;
		part.pos = startPos + new Vector2(0, 4.41f);
		parts.Add(part);
	}
	
	public virtual void Main()
	{
	}
}
