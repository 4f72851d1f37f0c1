/*
 * Serializable data for one tutorial step: text, minimum timings, an image strip and its times.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialData
{
	public string text;
	public float minActiveTime;
	public float minSuccessTime;
	public Texture imageStrip;
	public float[] imageTimes;
}
