/*
 * Plays its ParticleSystem at a start speed of half amplitide, e.g. 150 gives 75.
 */
using System;
using UnityScript.Lang;
[System.Serializable]
public class DustwaveEffect : VisualEffect {
	public override void Start() {
		UnityEngine.ParticleSystem particleSys = ((UnityEngine.ParticleSystem)this.GetComponent(typeof(UnityEngine.ParticleSystem)));
		particleSys.startSpeed = this.amplitide*0.5f;
		particleSys.Play();
	}
}
