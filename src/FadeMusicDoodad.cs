/*
 * While its boolean input is true, asks the scene's GameController music to cross-fade to clip.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeMusicDoodad : Doodad
{
	public BooleanValue input = new BooleanValue();
	public AudioClip clip;
	public virtual void Update () {
		// The lookup and the CrossFade call repeat on every frame the input stays true, not only
		// when it turns true.
		if(input.GetVal()) {
			((GameController)FindObjectOfType(typeof(GameController))).music.CrossFade(clip);
		}
	}
	public override void OnDrawGizmos () {
		base.OnDrawGizmos();
		input.DrawConnection(transform.position,true);
	}
}
