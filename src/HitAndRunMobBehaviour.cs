/*
 * A MonoBehaviour whose Start and Update are empty, so it does nothing during play.
 */
using System;
[System.Serializable]
public class HitAndRunMobBehaviour : UnityEngine.MonoBehaviour {
	public virtual void Start() {

	}

	public virtual void Update() {

	}
}
