/*
 * Maps names to scene objects. GetLandmark scans the array in order and returns the object of the
 * first entry whose name matches exactly, so later duplicates are never reached. It returns null
 * when nothing matches.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using BooLang = Boo.Lang;

[System.Serializable]
public class LevelLandmark
{
	
	public string name;
	
	public GameObject obj;
}

[System.Serializable]
public class LevelLandmarks : MonoBehaviour
{
	
	public LevelLandmark[] landmarks;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual GameObject GetLandmark (string name)
	{
		for (int i=0; i < this.landmarks.Length; i++)
		{
			if (this.landmarks[i].name==name)
			{
				return this.landmarks[i].obj;
			}
		}
		return null;
	}
}
