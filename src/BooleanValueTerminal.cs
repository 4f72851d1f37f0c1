/*
 * Shared boolean slot that BooleanValue endpoints on different nodes read and write.
 */
using System;
using UnityEngine;

[Serializable]
public class BooleanValueTerminal : ValueTerminal
{
	public bool val;
	
}
