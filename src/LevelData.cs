/*
 * Inspector record for one level: scene build index, name, thumbnail, story indices (-1 means
 * none), unlock flags and music.
 */
using System;
using UnityEngine;
using BooLang = Boo.Lang;

[System.Serializable]
public class LevelData
{
	public int levelIndex=-1;
	
	public string levelName;
	
	public Texture thumbnail;
	
	public int beforeStory=-1;
	public int afterStory=-1;
	
	public bool defaultUnlocked=true;
	
	public bool[] unlockOnClear;
	
	public AudioClip startingMusic;
}
