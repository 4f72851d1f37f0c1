/*
 * Clip plus pitch and volume ranges that Mob.PlayMobSound samples on each play.
 */
using System;
[System.Serializable]
public class MobSound {
	public UnityEngine.AudioClip sound;
	public float minPitch = 1.0f;
	public float maxPitch = 1.0f;
	public float minVolume = 1.0f;
	public float maxVolume = 1.0f;
}
