// Stand-in for UnityEngine's Matrix4x4 (math), written from the game's calls.
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>Acts on column vectors (m * v); kept as the System.Numerics matrix that does the same on row vectors.</summary>
	public struct Matrix4x4
	{
		N.Matrix4x4 m;
		Matrix4x4 (N.Matrix4x4 m) { this.m = m; }
		public static Matrix4x4 identity => new Matrix4x4(N.Matrix4x4.Identity);
		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4(N.Matrix4x4.CreateScale(s.N) * N.Matrix4x4.CreateFromQuaternion(q.Q) * N.Matrix4x4.CreateTranslation(pos.N));
		public static Matrix4x4 operator * (Matrix4x4 a, Matrix4x4 b) => new Matrix4x4(b.m * a.m);
		public Matrix4x4 inverse { get { N.Matrix4x4.Invert(m, out N.Matrix4x4 i); return new Matrix4x4(i); } }
		public Vector3 MultiplyPoint3x4 (Vector3 p) => Vector3.From(N.Vector3.Transform(p.N, m));
		public Vector3 MultiplyPoint (Vector3 p)
		{
			N.Vector4 r = N.Vector4.Transform(new N.Vector4(p.N, 1), m);
			return new Vector3(r.X / r.W, r.Y / r.W, r.Z / r.W);
		}
	}
}
