/*
 * Draws the pause menu while the GameController on this object has Pause focus. It shows a
 * background texture centred on screen and two unlabelled buttons, styled by their GUIStyles: one
 * resumes the game and one quits to the main menu.
 */
using UnityEngine;

[System.Serializable]
public class MenuScript : MonoBehaviour
{
	public Texture backgroundTex;
	
	public GUIStyle resumeStyle;
	
	public GUIStyle quitStyle;

	GameController control;

    public MenuScript()
	{
	}
	
	public virtual void Awake()
	{
		control = ((GameController) GetComponent(typeof(GameController)));
	}
	
	public virtual void OnGUI()
	{
		if (control.focus == GameFocus.Pause)
		{
			Vector2 pos = new Vector2(Screen.width / 2, Screen.height / 2);
			GUI.DrawTexture(new Rect(pos.x - (backgroundTex.width / 2), pos.y - (backgroundTex.height / 2), backgroundTex.width, backgroundTex.height), backgroundTex);
			Vector2 bSize = new Vector2(227, 28);
			// Both buttons are 227 by 28 pixels and centred horizontally. Resume sits 18 pixels
			// above centre and quit 34 below.
			if (GUI.Button(new Rect(pos.x - (bSize.x / 2), (pos.y - (bSize.y / 2)) - 18, bSize.x, bSize.y), string.Empty, resumeStyle))
			{
				control.ResumeGame();
			}
			if (GUI.Button(new Rect(pos.x - (bSize.x / 2), (pos.y - (bSize.y / 2)) + 34, bSize.x, bSize.y), string.Empty, quitStyle))
			{
				control.QuitToMainMenu();
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
