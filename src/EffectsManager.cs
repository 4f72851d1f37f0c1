/*
 * Holds two Transform fields for shock and fire damage effects; Start and Update do nothing.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using BooLang = Boo.Lang;

[System.Serializable]
public class EffectsManager : MonoBehaviour
{
	public Transform shockDamageEffect;
	
	public Transform fireDamageEffect;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
}
