// Stand-in for UnityEngine.Rigidbody: a body that Physics.Simulate moves by its forces, gravity and velocity (unit inertia).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1, maxAngularVelocity = 7;
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		Vector3 force, torque;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		/// <summary>The world centre, which here is the body's position.</summary>
		public Vector3 centerOfMass { get { return transform.position; } }

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) { Push(ref force, ref velocity, f, mode, mass); }
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force) { Push(ref torque, ref angularVelocity, t, mode, 1); }

		public void AddForceAtPosition(Vector3 f, Vector3 p, ForceMode mode = ForceMode.Force)
		{
			AddForce(f, mode);
			AddTorque(Vector3.Cross(p - centerOfMass, f), mode);
		}

		void Push(ref Vector3 rate, ref Vector3 now, Vector3 v, ForceMode mode, float m)
		{
			if (isKinematic) return;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) v = v / m;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) rate += v;
			else now += v;
		}

		/// <summary>
		/// Moves at once; Unity's MovePosition applies the move in the next physics step.
		/// </summary>
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion q) { transform.rotation = q; }
		public Vector3 GetPointVelocity(Vector3 p) { return velocity + Vector3.Cross(angularVelocity, p - centerOfMass); }

		/// <summary>
		/// No angular drag slows the spin here, unlike Unity, whose angular drag defaults to 0.05.
		/// </summary>
		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				velocity += (force + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
				angularVelocity += torque * dt;
				if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
				transform.position += velocity * dt;
				float turn = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
				if (turn > 0) transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
			}
			force = torque = Vector3.zero;
		}
	}
}
