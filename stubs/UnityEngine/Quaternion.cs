// Stand-in for UnityEngine's Quaternion (math), written from the game's calls.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		internal N.Quaternion Q => new N.Quaternion(x, y, z, w);
		internal static Quaternion From (N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
		public static Quaternion operator * (Quaternion a, Quaternion b) => From(a.Q * b.Q);
		public static Vector3 operator * (Quaternion q, Vector3 v) => Vector3.From(N.Vector3.Transform(v.N, q.Q));
		public static Quaternion Inverse (Quaternion q) => From(N.Quaternion.Inverse(q.Q));
		/// <summary>
		/// A zero axis gives NaN components here, since System.Numerics normalizes by dividing by
		/// the length; Unity returns identity instead.
		/// </summary>
		public static Quaternion AngleAxis (float angle, Vector3 axis) => From(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.N), angle * Mathf.Deg2Rad));
		/// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler (float x, float y, float z) => From(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		public Vector3 eulerAngles
		{
			get {
				Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
				float ex = MathF.Atan2(-f.y, MathF.Sqrt(f.x * f.x + f.z * f.z)), ey, ez = 0;
				if (MathF.Abs(f.y) < 0.99999f) { ey = MathF.Atan2(f.x, f.z); ez = MathF.Atan2(r.y, u.y); }
				else ey = MathF.Atan2(-r.z, r.x);
				return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360), Mathf.Repeat(ey * Mathf.Rad2Deg, 360), Mathf.Repeat(ez * Mathf.Rad2Deg, 360));
			}
		}
		public static Quaternion LookRotation (Vector3 forward) => LookRotation(forward, Vector3.up);
		/// <summary>The rotation taking forward to forward, with its up as near to up as it can be.</summary>
		public static Quaternion LookRotation (Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized, r = Vector3.Cross(up, f);
			if (r.sqrMagnitude < 1e-10f) r = Vector3.Cross(Vector3.up, f);
			if (r.sqrMagnitude < 1e-10f) r = Vector3.right;
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return From(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.x, r.y, r.z, 0, u.x, u.y, u.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1)));
		}
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => From(N.Quaternion.Slerp(a.Q, b.Q, Mathf.Clamp01(t)));
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) => From(N.Quaternion.Lerp(a.Q, b.Q, Mathf.Clamp01(t)));
		public static float Angle (Quaternion a, Quaternion b) => MathF.Acos(MathF.Min(MathF.Abs(N.Quaternion.Dot(a.Q, b.Q)), 1)) * 2 * Mathf.Rad2Deg;
		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float a = Angle(from, to);
			return a == 0 ? to : From(N.Quaternion.Slerp(from.Q, to.Q, MathF.Min(1, maxDegreesDelta / a)));
		}
	}
}
