/*
 * Holds the inspector-set LevelData array that GameController indexes by currentLevel; Start and
 * Update are empty.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using BooLang = Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class LevelManager : MonoBehaviour
{
	public LevelData[] levels;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
}
