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
		Vector3 offset;
		Quaternion turn;
		public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion;
		public JointProjectionMode projectionMode;
		public float projectionAngle, projectionDistance;
		public JointDrive xDrive, yDrive, zDrive;

		/// <summary>Setting it records the body's offset and turn from this one, which the joint then keeps.</summary>
		public Rigidbody connectedBody { get { return body; } set { body = value; held = null; Hold(); } }

		internal void Hold()
		{
			if (!body) return;
			Transform t = body.transform;
			if ((object)held != body)
			{
				held = body;
				offset = transform.InverseTransformPoint(t.position);
				turn = Quaternion.Inverse(transform.rotation) * t.rotation;
			}
			Rigidbody own = rigidbody;
			Vector3 p = transform.InverseTransformPoint(t.position);
			if (xMotion == ConfigurableJointMotion.Locked) p.x = offset.x;
			if (yMotion == ConfigurableJointMotion.Locked) p.y = offset.y;
			if (zMotion == ConfigurableJointMotion.Locked) p.z = offset.z;
			t.position = transform.TransformPoint(p);
			if (xMotion == ConfigurableJointMotion.Locked || yMotion == ConfigurableJointMotion.Locked || zMotion == ConfigurableJointMotion.Locked)
				body.velocity = own ? own.GetPointVelocity(t.position) : Vector3.zero;
			if (angularXMotion == ConfigurableJointMotion.Locked && angularYMotion == ConfigurableJointMotion.Locked && angularZMotion == ConfigurableJointMotion.Locked)
			{
				t.rotation = transform.rotation * turn;
				body.angularVelocity = own ? own.angularVelocity : Vector3.zero;
			}
		}
	}
}
