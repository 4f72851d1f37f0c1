/*
 * While the boolean input is true, plays a named clip on a linked Animation, restarting it
 * whenever it has finished. Stops playback when the input is false.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationDoodad : Doodad
{
	public BooleanValue input = new BooleanValue();
	public string animationName;

	public Animation anim;

	public virtual void Update () {
		if(input.GetVal()) {
			if(!anim.IsPlaying(animationName)) {
				anim.Play(animationName);
			}
		} else {
			if(anim.IsPlaying(animationName)) {
				// Stop with no argument stops every animation on the component, not only
				// animationName.
				anim.Stop();
			}
		}
	}
	public override void OnDrawGizmos () {
		base.OnDrawGizmos();
		input.DrawConnection(transform.position,true);
	}
}
