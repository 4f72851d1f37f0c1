// Stand-in for UnityEngine's Random (math), written from the game's calls.
using System;

namespace UnityEngine
{
	/// <summary>Seedable through seed; System.Random underneath.</summary>
	public static class Random
	{
		static System.Random r = new System.Random();
		public static int seed { set { r = new System.Random(value); } }
		public static float value => (float)r.NextDouble();
		public static float Range (float min, float max) => min + (max - min) * value;
		/// <summary>min up to but not including max.</summary>
		public static int Range (int min, int max) => max > min ? r.Next(min, max) : min;
		/// <summary>A uniformly random rotation.</summary>
		public static Quaternion rotation
		{
			get {
				float u = value, a = value * 2 * MathF.PI, b = value * 2 * MathF.PI, s = MathF.Sqrt(1 - u), t = MathF.Sqrt(u);
				return new Quaternion(s * MathF.Sin(a), s * MathF.Cos(a), t * MathF.Sin(b), t * MathF.Cos(b));
			}
		}
	}
}
