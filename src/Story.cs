/*
 * StoryData holds one text entry. StoryManager keeps an inspector-filled array of them, and its
 * update methods do nothing.
 */
using UnityEngine;

[System.Serializable]
public class StoryData
{
	public string text;

    public StoryData()
	{
	}
}

[System.Serializable]
public class StoryManager : MonoBehaviour
{
	public StoryData[] stories;

    public StoryManager()
	{
	}
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void Main()
	{
	}
}
