// Stand-in for UnityEngine.ConfigurableJoint and its settings: holds the connected body where its motions are Locked.
namespace UnityEngine
{
	public enum ConfigurableJointMotion { Free, Locked }
	public enum JointProjectionMode { None, PositionAndRotation }
	public enum JointDriveMode { None, Velocity }

	public struct JointDrive
	{
		public JointDriveMode mode;
		public float maximumForce;
	}

	public class ConfigurableJoint : Component
	{
		Rigidbody body, held;
		Vector3 offset, last, given;
		Quaternion turn;
		public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion;
		public JointProjectionMode projectionMode;
		public float projectionAngle, projectionDistance;
		public JointDrive xDrive, yDrive, zDrive;

		/// <summary>Setting it records the body's offset and turn from this one, which the joint then keeps.</summary>
		public Rigidbody connectedBody { get { return body; } set { body = value; held = null; Hold(); } }

		/// <summary>Places the held body with the velocity of that move; what else pushed it (forces, hits) pushes and turns this body, as one with it.</summary>
		internal void Hold()
		{
			if (!body) return;
			Transform t = body.transform;
			if ((object)held != body)
			{
				held = body;
				offset = transform.InverseTransformPoint(t.position);
				turn = Quaternion.Inverse(transform.rotation) * t.rotation;
				last = t.position;
				given = body.velocity;
			}
			Rigidbody own = rigidbody;
			bool locked = xMotion == ConfigurableJointMotion.Locked || yMotion == ConfigurableJointMotion.Locked || zMotion == ConfigurableJointMotion.Locked;
			if (locked && own)
			{
				Vector3 push = (body.velocity - given) * body.mass, arm = t.position - own.centerOfMass;
				own.AddForce(push, ForceMode.Impulse);
				own.AddTorque(Vector3.Cross(arm, push) / (1 + body.mass * arm.sqrMagnitude), ForceMode.Impulse);
			}
			Vector3 p = transform.InverseTransformPoint(t.position);
			if (xMotion == ConfigurableJointMotion.Locked) p.x = offset.x;
			if (yMotion == ConfigurableJointMotion.Locked) p.y = offset.y;
			if (zMotion == ConfigurableJointMotion.Locked) p.z = offset.z;
			t.position = transform.TransformPoint(p);
			if (locked) body.velocity = given = (t.position - last) / Time.fixedDeltaTime;
			last = t.position;
			if (angularXMotion == ConfigurableJointMotion.Locked && angularYMotion == ConfigurableJointMotion.Locked && angularZMotion == ConfigurableJointMotion.Locked)
			{
				t.rotation = transform.rotation * turn;
				body.angularVelocity = own ? own.angularVelocity : Vector3.zero;
			}
		}
	}
}
