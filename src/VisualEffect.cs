/*
 * Base for spawned effects: Update destroys the object once despawnTime seconds have passed.
 * AttackMobBehavior sets amplitide right after Instantiate, before Start runs, so subclasses can
 * read it in Start.
 */
using System;
[System.Serializable]
public class VisualEffect : UnityEngine.MonoBehaviour {
	public float despawnTime = 3.0f;
	public float amplitide;
	private float timer = 0.0f;

	public virtual void Start() {

	}

	public virtual void Update() {
		if (timer > despawnTime)
			UnityEngine.Object.Destroy(this.gameObject);
		else
			timer += UnityEngine.Time.deltaTime;
	}

	public virtual void OnLevelWasLoaded()	{
		
	}
}
