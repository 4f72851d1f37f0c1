/*
 * Ages a list of DamageDisplay entries every frame and removes each one once its timer passes
 * displayTime, whatever the focus. While GameController's focus is Game, it draws each remaining
 * number as a label centred on its world position.
 */
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Draws the damage numbers while playing, each at its place on screen, and drops them after displayTime.
/// </summary>
[System.Serializable]
public class GameGUI : MonoBehaviour
{
	public Array damageDisplays=new Array();
	public float displayTime=1.0f;
	public GUIStyle damageStyle;
	GameController control;
	
	public virtual void Awake ()
	{
		this.control=(GameController)this.GetComponent(typeof(GameController));
	}
	
	public virtual void Update ()
	{
		for (int i=0; i < this.damageDisplays.length; ++i)
		{
			DamageDisplay display=this.damageDisplays[i] as DamageDisplay;
			display.timer+=Time.deltaTime;
			if (display.timer > this.displayTime)
			{
				// Stepping i back keeps the entry that shifts into slot i from being skipped.
				this.damageDisplays.RemoveAt(i--);
			}
		}
	}
	
	public virtual void OnGUI ()
	{
		if (this.control.focus == GameFocus.Game)
		{
			foreach (DamageDisplay display in this.damageDisplays)
			{
				Vector3 screenPos=Camera.main.WorldToScreenPoint(display.pos);
				// Screen y points up and GUI y down, hence the flip. The -50 and -15 centre the
				// 100 by 30 rect, so screen point (400, 300) on a 600-high screen gives a rect at
				// (350, 285).
				GUI.Label(new Rect(screenPos.x - 50,Screen.height - screenPos.y - 15,100,30),display.num.ToString(),this.damageStyle);
			}
		}
	}
}
