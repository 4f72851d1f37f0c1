/*
 * Boolean wire endpoint. A node reads the linked BooleanValueTerminal, or defaultValue when none
 * is linked, and writes to it under edge rules, so nodes share state only through terminals.
 * Writes can be limited to changes, which leaves other writers free to alter the terminal in
 * between.
 */
using System;
using UnityEngine;

[Serializable]
public class BooleanValue
{
	public BooleanValueTerminal terminal;
	public bool defaultValue;
	public bool fireOnTrue = true;
	public bool fireOnTrueContinous;
	public bool fireOnFalse = true;
	public bool fireOnFalseContinous;
	/// <summary>
	/// Last value passed to SetVal, used to detect changes. It is updated even when no terminal is
	/// linked.
	/// </summary>
	bool previousValue;
	public BooleanValue () {
		previousValue = defaultValue;
	}
	public virtual bool GetVal () {
		if(!terminal) {
			return defaultValue;
		} else {
			return terminal.val;
		}
	}
	/// <summary>
	/// With fireOnTrue set and fireOnTrueContinous clear, calling SetVal(true) every frame writes
	/// true only on the first call after a false. The false branch mirrors this with its own flags.
	/// </summary>
	public virtual void SetVal (bool newVal) {
		if(terminal) {
			if(newVal) {
				if(fireOnTrue) {
					if(fireOnTrueContinous) {
						terminal.val = true;
					} else {
						if(!previousValue) {
							terminal.val = true;
						}
					}
				}
			} else {
				if(fireOnFalse) {
					if(fireOnFalseContinous) {
						terminal.val = false;
					} else {
						if(previousValue) {
							terminal.val = false;
						}
					}
				}
			}
		}
		previousValue = newVal;
	}
	public virtual void DrawConnection (Vector3 startPos,bool isInput) {
		if(terminal) {
			Gizmos.color = isInput ? new Color(1f,0.2f,0.2f,0.4f) : new Color(0.2f,1f,0.2f,0.4f);
			Gizmos.DrawLine(startPos,terminal.transform.position);
		}
	}
}
