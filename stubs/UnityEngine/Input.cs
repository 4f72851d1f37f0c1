// Stand-in for UnityEngine.Input (keyboard and mouse): the host's part presses and releases keys and
// buttons, moves the mouse and sets axes; the scripts read them as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public static class Input
	{
		static HashSet<string> keysDown = new HashSet<string>();
		static bool[] buttons = new bool[3];
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>The button pressed or released this frame, -1 when none; the GUI reads them.</summary>
		internal static int mouseDownButton = -1, mouseUpButton = -1;
		public static Vector3 mousePosition { get; private set; }

		public static void PressKey(string key) { keysDown.Add(key); }
		public static void PressMouse(int button) { buttons[button] = true; mouseDownButton = button; }
		public static void ReleaseMouse(int button) { buttons[button] = false; mouseUpButton = button; }
		/// <summary>Moves the mouse to a screen point, origin bottom-left.</summary>
		public static void MoveMouse(float x, float y) { mousePosition = new Vector3(x, y, 0); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDownButton == button; }
		public static bool GetMouseButtonUp(int button) { return mouseUpButton == button; }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }

		internal static void EndFrame() { keysDown.Clear(); mouseDownButton = mouseUpButton = -1; }

		internal static void ResetState()
		{
			EndFrame();
			buttons = new bool[3];
			axes.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
