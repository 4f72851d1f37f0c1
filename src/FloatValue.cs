/*
 * Float wire endpoint. It reads the linked FloatValueTerminal or falls back to defaultValue, and
 * unlike BooleanValue it writes straight through with no change detection.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatValue
{
	public FloatValueTerminal terminal;
	public float defaultValue;
	public virtual float GetVal () {
		if(!terminal) {
			return defaultValue;
		} else {
			return terminal.val;
		}
	}
	/// <summary>
	/// Without a terminal the write is dropped, so a later GetVal still returns defaultValue.
	/// </summary>
	public virtual void SetVal (float newVal) {
		if(terminal) {
			terminal.val = newVal;
		}
	}
	public virtual void DrawConnection (Vector3 startPos,bool isInput) {
		if(terminal) {
			Gizmos.color = isInput ? new Color(1f,0.2f,0.2f,0.4f) : new Color(0.2f,1f,0.2f,0.4f);
			Gizmos.DrawLine(startPos,terminal.transform.position);
		}
	}
}
