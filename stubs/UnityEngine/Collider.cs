// Stand-in for UnityEngine.Collider, BoxCollider and SphereCollider: shapes that Physics casts against and overlaps.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool isTrigger;

		/// <summary>The world axis-aligned box around the shape.</summary>
		public abstract Bounds bounds { get; }

		/// <summary>This object's Rigidbody, or else the nearest parent's.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Bounds b = bounds;
			return Vector3.From(N.Vector3.Clamp(p.N, b.min.N, b.max.N));
		}

		internal virtual Vector3 Closest(Vector3 p) { return ClosestPointOnBounds(p); }

		/// <summary>Ray (unit d) against the shape grown by r: distance t (0 from inside) and the normal there.</summary>
		internal abstract bool Cast(Vector3 o, Vector3 d, float r, out float t, out Vector3 n);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		N.Vector3 Half { get { return N.Vector3.Abs(size.N * transform.lossyScale.N) * 0.5f; } }

		public override Bounds bounds
		{
			get
			{
				Quaternion q = transform.rotation;
				N.Vector3 h = Half;
				N.Vector3 e = N.Vector3.Abs((q * new Vector3(h.X, 0, 0)).N) + N.Vector3.Abs((q * new Vector3(0, h.Y, 0)).N) + N.Vector3.Abs((q * new Vector3(0, 0, h.Z)).N);
				return new Bounds(transform.TransformPoint(center), Vector3.From(e * 2));
			}
		}

		internal override bool Cast(Vector3 o, Vector3 d, float r, out float t, out Vector3 n)
		{
			Quaternion q = transform.rotation, iq = Quaternion.Inverse(q);
			N.Vector3 lo = (iq * (o - transform.TransformPoint(center))).N, ld = (iq * d).N, h = Half + new N.Vector3(r);
			N.Vector3 a = (-h - lo) / ld, b = (h - lo) / ld, near = N.Vector3.Min(a, b), far = N.Vector3.Max(a, b);
			t = Math.Max(near.X, Math.Max(near.Y, near.Z));
			n = -d;
			if (Math.Min(far.X, Math.Min(far.Y, far.Z)) < Math.Max(t, 0)) return false;
			if (t <= 0) t = 0;
			else n = q * (near.X == t ? new Vector3(-Math.Sign(ld.X), 0, 0) : near.Y == t ? new Vector3(0, -Math.Sign(ld.Y), 0) : new Vector3(0, 0, -Math.Sign(ld.Z)));
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		float Radius { get { N.Vector3 s = N.Vector3.Abs(transform.lossyScale.N); return radius * Math.Max(s.X, Math.Max(s.Y, s.Z)); } }

		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * (Radius * 2)); } }

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 c = transform.TransformPoint(center), m = p - c;
			return m.magnitude <= Radius ? p : c + m.normalized * Radius;
		}

		internal override bool Cast(Vector3 o, Vector3 d, float r, out float t, out Vector3 n)
		{
			Vector3 m = o - transform.TransformPoint(center);
			float R = Radius + r, b = Vector3.Dot(m, d), c = m.sqrMagnitude - R * R, disc = b * b - c;
			t = 0;
			n = -d;
			if (c <= 0) return true;
			if (b > 0 || disc < 0) return false;
			t = -b - MathF.Sqrt(disc);
			n = (m + d * t).normalized;
			return true;
		}
	}
}
