/*
 * Shows one tutorial at a time. ShowTutorial picks an index and zeroes the timer. Update counts
 * time only while focus is Game and sets current back to -1 once minActiveTime is reached. OnGUI
 * draws the text near the bottom of the screen while current is set.
 */
using UnityEngine;

/// <summary>
/// Puts a tutorial's text on screen while playing, until its minActiveTime has passed.
/// </summary>
[System.Serializable]
public class TutorialManager : MonoBehaviour
{
	public TutorialData[] tutorials;
	public GUIStyle textStyle;
	/// <summary>
	/// -1 means no tutorial is shown.
	/// </summary>
	public int current=-1;
	float activeTime;
	GameController control;
	
	public virtual void Awake ()
	{
		this.control=(GameController)this.GetComponent(typeof(GameController));
	}
	
	public virtual void Update ()
	{
		if (this.current >= 0 && this.control.focus == GameFocus.Game)
		{
			this.activeTime+=Time.deltaTime;
			// With minActiveTime 5, the text goes after five seconds of play, and time spent
			// outside Game focus does not count.
			if (this.activeTime >= this.tutorials[this.current].minActiveTime)
			{
				this.current=-1;
			}
		}
	}
	
	public virtual void ShowTutorial (int index)
	{
		this.current=index;
		this.activeTime=0;
	}
	
	public virtual void OnGUI ()
	{
		if (this.current >= 0 && this.control.focus == GameFocus.Game)
		{
			GUI.Label(new Rect(Screen.width / 2 - 200,Screen.height - 150,400,100),this.tutorials[this.current].text,this.textStyle);
		}
	}
}
