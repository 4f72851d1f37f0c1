/*
 * Flags the level as finishing and tells the scene's game controller that the level is complete
 * when the action fires.
 */
using System;
using UnityEngine;

[Serializable]
public class EndLevelAction : Action
{
	public float timeToFinish = 6f;
	public float timeToAppear = 1.5f;
	public bool finishing;
	public Texture texture;

	private float timer;

	/// <summary>
	/// Empty, so no per-frame work runs.
	/// </summary>
	public override void Update()
	{
	}

	public override void DoAction()
	{
		finishing = true;
		((GameController)FindObjectOfType(typeof(GameController))).LevelCompleted();
	}

	public virtual void OnGUI()
	{
	}
}
