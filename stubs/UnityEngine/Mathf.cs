// Stand-in for UnityEngine's Mathf (math), written from the game's calls.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity, Deg2Rad = MathF.PI / 180, Rad2Deg = 1 / Deg2Rad;
		public static float Abs (float f) => MathF.Abs(f);
		public static float Sin (float f) => MathF.Sin(f);
		public static float Cos (float f) => MathF.Cos(f);
		public static float Tan (float f) => MathF.Tan(f);
		public static float Atan2 (float y, float x) => MathF.Atan2(y, x);
		public static float Pow (float f, float p) => MathF.Pow(f, p);
		public static float Floor (float f) => MathF.Floor(f);
		public static float Min (float a, float b) => a < b ? a : b;
		public static float Max (float a, float b) => a > b ? a : b;
		public static float Clamp (float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01 (float v) => Clamp(v, 0, 1);
		/// <summary>1 for zero and up, else -1.</summary>
		public static float Sign (float f) => f >= 0 ? 1 : -1;
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float SmoothStep (float from, float to, float t)
		{
			t = Clamp01(t);
			t = t * t * (3 - 2 * t);
			return from + (to - from) * t;
		}
		public static float MoveTowards (float current, float target, float maxDelta) =>
			Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
		public static float Repeat (float t, float length) => Clamp(t - Floor(t / length) * length, 0, length);
	}
}
