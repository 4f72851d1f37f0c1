/*
 * Shared float slot that FloatValue endpoints on different nodes read and write.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatValueTerminal : ValueTerminal
{
	public float val;
	
}
