// Stand-in for UnityEngine.Debug and Gizmos: Log prints; lines and icons are recorded for a run to read
// (the editor's view of the level's wiring).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Line
	{
		public Vector3 from, to;
		public Color color;
		public Line(Vector3 from, Vector3 to, Color color) { this.from = from; this.to = to; this.color = color; }
	}

	public static class Debug
	{
		public static List<Line> lines = new List<Line>();
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { DrawLine(start, end, Color.white); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { lines.Add(new Line(start, end, color)); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { DrawLine(start, start + dir, color); }
		internal static void ResetState() { lines.Clear(); Gizmos.lines.Clear(); Gizmos.icons.Clear(); }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static List<Line> lines = new List<Line>();
		/// <summary>Each icon drawn: its position and file name.</summary>
		public static List<KeyValuePair<Vector3, string>> icons = new List<KeyValuePair<Vector3, string>>();
		public static void DrawLine(Vector3 from, Vector3 to) { lines.Add(new Line(from, to, color)); }
		public static void DrawRay(Vector3 from, Vector3 direction) { DrawLine(from, from + direction); }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling = true) { icons.Add(new KeyValuePair<Vector3, string>(center, name)); }
	}
}
