/*
 * A VisualEffect with an empty Start; it only despawns on its timer.
 */
using System;
using UnityScript.Lang;
[System.Serializable]
public class CrateExplodeEffect : VisualEffect {
	public override void Start() {}
}
