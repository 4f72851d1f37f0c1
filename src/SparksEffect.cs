/*
 * A VisualEffect whose particle burst and collision sound scale with force.
 */
using System;
using UnityScript.Lang;
[System.Serializable]
public class SparksEffect : VisualEffect {
	public float force = 10f;
	public UnityEngine.AudioClip[] collisionSounds;

	public override void Start() {
		UnityEngine.ParticleSystem particleSys = ((UnityEngine.ParticleSystem)this.GetComponent(typeof(UnityEngine.ParticleSystem)));
		particleSys.startSpeed = force*0.006f;
		particleSys.Emit(((int)(force*0.03f)));
		// E.g. force 1000 gives start speed 6 and 30 particles; since 0.2 exceeds 0.1, a random
		// clip plays at pitch 0.3 and volume 0.2. At force 500 or less no sound plays.
		if (! (force*0.0002f <= 0.1f)) {
			this.audio.pitch = 0.1f + force*0.0002f;
			this.audio.volume = UnityEngine.Mathf.Clamp01(force*0.0002f);
			if (collisionSounds.Length > 0) {
				int index = UnityEngine.Random.Range(0, collisionSounds.Length);
				this.audio.PlayOneShot(collisionSounds[index]);
			}
		}
	}
}
