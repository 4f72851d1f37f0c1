// Stand-in for Unity's immediate-mode GUI (GUI, GUIUtility, GUIStyle, GUIContent, Event): no renderer; controls are hit-tested against the mouse and each repaint's draws are recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp, Repaint, Layout }

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	[Serializable]
	public class GUIStyle { }

	public class GUIContent
	{
		public string text, tooltip;
		public GUIContent (string text, string tooltip = "") { this.text = text; this.tooltip = tooltip; }
	}

	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Layout;
		public int button;
		internal Vector2 screenMouse;
		/// <summary>The mouse in the current group, scroll and GUI.matrix space.</summary>
		public Vector2 mousePosition { get { return GUIUtility.ScreenToGUIPoint(screenMouse); } }
	}

	public static class GUIUtility
	{
		public static Vector2 ScreenToGUIPoint (Vector2 p)
		{
			Vector3 q = GUI.matrix.inverse.MultiplyPoint(p);
			return new Vector2(q.x - GUI.offset.x, q.y - GUI.offset.y);
		}
	}

	public static class GUI
	{
		/// <summary>One thing drawn by the last repaint; rect is its bounds on screen (groups, scroll and the matrix applied).</summary>
		public class Drawn { public string kind, text; public Texture texture; public GUIStyle style; public Rect rect; }
		public static List<Drawn> drawn = new List<Drawn>();

		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white, contentColor = Color.white;
		public static string tooltip = "";
		internal static Vector2 offset;
		static Stack<Vector2> offsets = new Stack<Vector2>();
		static int controls, pressed = -1;

		internal static void ResetState ()
		{
			drawn.Clear();
			matrix = Matrix4x4.identity;
			color = contentColor = Color.white;
			tooltip = "";
			offset = Vector2.zero;
			offsets.Clear();
			pressed = -1;
			Event.current = new Event();
			Screen.width = 1024;
			Screen.height = 768;
			Screen.lockCursor = false;
		}

		/// <summary>Runs onGUI for the frame's mouse press and release, if any, then for a repaint.</summary>
		internal static void Frame (System.Action onGUI)
		{
			if (Input.mouseDownButton >= 0)
			{
				pressed = -1;
				Pass(EventType.MouseDown, Input.mouseDownButton, onGUI);
			}
			if (Input.mouseUpButton >= 0)
			{
				Pass(EventType.MouseUp, Input.mouseUpButton, onGUI);
				pressed = -1;
			}
			drawn.Clear();
			Pass(EventType.Repaint, 0, onGUI);
		}

		static void Pass (EventType type, int button, System.Action onGUI)
		{
			Event.current = new Event { type = type, button = button, screenMouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) };
			tooltip = "";
			controls = 0;
			offset = Vector2.zero;
			offsets.Clear();
			onGUI();
		}

		/// <summary>Records the control on repaint, sets its tooltip while hovered, and tells whether it is hovered.</summary>
		static bool Control (string kind, Rect r, GUIContent content, Texture texture, GUIStyle style)
		{
			bool hover = r.Contains(GUIUtility.ScreenToGUIPoint(Event.current.screenMouse));
			if (hover && content != null && !string.IsNullOrEmpty(content.tooltip))
				tooltip = content.tooltip;
			if (Event.current.type == EventType.Repaint)
			{
				float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
				for (int k = 0; k < 4; k++)
				{
					Vector3 p = matrix.MultiplyPoint(new Vector3(r.x + offset.x + (k & 1) * r.width, r.y + offset.y + (k >> 1) * r.height, 0));
					x0 = Mathf.Min(x0, p.x); y0 = Mathf.Min(y0, p.y); x1 = Mathf.Max(x1, p.x); y1 = Mathf.Max(y1, p.y);
				}
				drawn.Add(new Drawn { kind = kind, text = content == null ? null : content.text, texture = texture, style = style, rect = new Rect(x0, y0, x1 - x0, y1 - y0) });
			}
			return hover;
		}

		public static void Label (Rect position, string text, GUIStyle style = null) { Control("Label", position, new GUIContent(text), null, style); }
		public static void Label (Rect position, GUIContent content, GUIStyle style = null) { Control("Label", position, content, null, style); }
		public static void Box (Rect position, string text, GUIStyle style = null) { Control("Box", position, new GUIContent(text), null, style); }

		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0)
		{
			Control("Texture", position, null, image, null);
		}

		public static bool Button (Rect position, string text, GUIStyle style = null) { return Button(position, new GUIContent(text), style); }

		/// <summary>True on the release pass when the press went down on this same control and the mouse is still on it.</summary>
		public static bool Button (Rect position, GUIContent content, GUIStyle style = null)
		{
			int id = ++controls;
			bool hover = Control("Button", position, content, null, style);
			if (Event.current.type == EventType.MouseDown && hover && pressed < 0)
				pressed = id;
			return Event.current.type == EventType.MouseUp && hover && pressed == id;
		}

		public static bool RepeatButton (Rect position, string text, GUIStyle style = null) { return RepeatButton(position, new GUIContent(text), style); }

		/// <summary>True on any pass while the left button is held over it.</summary>
		public static bool RepeatButton (Rect position, GUIContent content, GUIStyle style = null)
		{
			return Control("RepeatButton", position, content, null, style) && Input.GetMouseButton(0);
		}

		public static void BeginGroup (Rect position)
		{
			offsets.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup () { offset = offsets.Pop(); }

		/// <summary>Nothing scrolls here, so the scroll position comes back as given.</summary>
		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			offsets.Push(offset);
			offset = new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y);
			return scrollPosition;
		}

		public static void EndScrollView () { offset = offsets.Pop(); }
	}
}
