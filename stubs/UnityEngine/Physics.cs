// Stand-in for UnityEngine.Physics, RaycastHit, Collision and ForceMode: plain integration and contact, queries, and contact messages.
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		/// <summary>The hit body's transform, or the collider's when it has no body.</summary>
		public Transform transform { get { Rigidbody r = rigidbody; return r ? r.transform : collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public class Collision
	{
		public Vector3 impactForceSum;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		/// <summary>How much sliding speed a contact takes for each unit of speed it stops.</summary>
		const float friction = 0.6f;
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

		internal static void ResetState()
		{
			gravity = new Vector3(0, -9.81f, 0);
			touching.Clear();
		}

		/// <summary>One fixed step: bodies, then joints, then trigger and collision messages.</summary>
		internal static void Simulate(float dt)
		{
			foreach (Rigidbody b in (Rigidbody[])Object.FindObjectsOfType(typeof(Rigidbody))) b.Step(dt);
			foreach (ConfigurableJoint j in (ConfigurableJoint[])Object.FindObjectsOfType(typeof(ConfigurableJoint))) j.Hold();
			var old = touching;
			touching = new Dictionary<(Collider, Collider), bool>();
			Collider[] all = (Collider[])Object.FindObjectsOfType(typeof(Collider));
			for (int i = 0; i < all.Length; i++)
				for (int k = i + 1; k < all.Length; k++)
				{
					Collider a = all[i], b = all[k];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					Bounds ba = a.bounds, bb = b.bounds;
					N.Vector3 gap = N.Vector3.Abs(ba.center.N - bb.center.N) - ba.extents.N - bb.extents.N;
					if (!ra && !rb || ra == rb || gap.X > 0 || gap.Y > 0 || gap.Z > 0) continue;
					bool trigger;
					bool was = old.Remove((a, b), out trigger) || old.Remove((b, a), out trigger);
					if (!was) trigger = a.isTrigger || b.isTrigger;
					touching[(a, b)] = trigger;
					if (trigger) Tell(a, b, was ? "OnTriggerStay" : "OnTriggerEnter");
					else if (!was)
					{
						Send(a, "OnCollisionEnter", new Collision { impactForceSum = (Speed(ra) - Speed(rb)) * (rb ? rb.mass : ra.mass) });
						Send(b, "OnCollisionEnter", new Collision { impactForceSum = (Speed(rb) - Speed(ra)) * (ra ? ra.mass : rb.mass) });
					}
					if (!a.isTrigger && !b.isTrigger) Contact(ra, rb, ba.center.N - bb.center.N, gap);
				}
			foreach (var p in old)
				if (p.Value && p.Key.Item1 && p.Key.Item2) Tell(p.Key.Item1, p.Key.Item2, "OnTriggerExit");
		}

		/// <summary>Where one of two overlapping solids moves and the other is static or kinematic, pushes the moving
		/// one out along the axis of least overlap, takes its velocity into the surface and slows its sliding by friction;
		/// <paramref name="apart"/> runs from b's centre to a's, <paramref name="gap"/> is negative on every axis.</summary>
		static void Contact(Rigidbody ra, Rigidbody rb, N.Vector3 apart, N.Vector3 gap)
		{
			bool moves = ra && !ra.isKinematic;
			if (moves == (rb && !rb.isKinematic)) return;
			Rigidbody body = moves ? ra : rb;
			int axis = gap.X >= gap.Y && gap.X >= gap.Z ? 0 : gap.Y >= gap.Z ? 1 : 2;
			N.Vector3 normal = N.Vector3.Zero;
			normal[axis] = (moves ? apart[axis] : -apart[axis]) >= 0 ? 1 : -1;
			body.transform.position -= Vector3.From(normal * gap[axis]);
			float into = N.Vector3.Dot(body.velocity.N, normal);
			if (into >= 0) return;
			Vector3 slide = body.velocity - Vector3.From(normal * into);
			float speed = slide.magnitude, lost = friction * -into;
			body.velocity = speed > lost ? slide * (1 - lost / speed) : Vector3.zero;
		}

		static Vector3 Speed(Rigidbody r) { return r ? r.velocity : Vector3.zero; }

		static void Tell(Collider a, Collider b, string message)
		{
			Send(a, message, b);
			Send(b, message, a);
		}

		/// <summary>To the collider's object, and to its body's object when that is another.</summary>
		static void Send(Collider c, string message, object arg)
		{
			c.gameObject.Send(message, arg);
			Rigidbody r = c.attachedRigidbody;
			if (r && r.gameObject != c.gameObject) r.gameObject.Send(message, arg);
		}

		/// <summary>Hits of a ray, or of a sphere of radius r, within max along dir. A ray misses what holds its origin.</summary>
		static List<RaycastHit> Cast(Vector3 origin, Vector3 dir, float r, float max, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 d = dir.normalized;
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
			{
				float t;
				Vector3 n;
				if (((1 << c.gameObject.layer) & layerMask) != 0 && c.Cast(origin, d, r, out t, out n) && t <= max && (t > 0 || r > 0))
					hits.Add(new RaycastHit { point = t > 0 ? origin + d * t - n * r : origin, normal = n, distance = t, collider = c });
			}
			return hits;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			foreach (RaycastHit h in Cast(origin, direction, 0, distance, layerMask))
				if (hitInfo.collider == null || h.distance < hitInfo.distance) hitInfo = h;
			return hitInfo.collider != null;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask = -1)
		{
			return Cast(origin, direction, 0, distance, layerMask).ToArray();
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			return Cast(start, end - start, 0, (end - start).magnitude, layerMask).Count > 0;
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance)
		{
			return Cast(origin, direction, radius, distance, -1).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
				if (Vector3.Distance(c.Closest(position), position) <= radius) found.Add(c);
			return found.ToArray();
		}
	}
}
