using UnityEngine;

/// <summary>
/// A coin in a level: the player's character touching it adds value to the credits and removes it.
/// </summary>
[System.Serializable]
public class CreditObject : MonoBehaviour
{
	public int value=1;
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.GetComponent(typeof(CharacterScript)) != null)
		{
			((PlayerState)FindObjectOfType(typeof(PlayerState))).credits+=this.value;
			Destroy(this.gameObject);
		}
	}
}
