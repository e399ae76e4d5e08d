// Stand-in for the Unity engine (headless, no rendering): joints, kept as data only.
namespace UnityEngine
{
	public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }
	public struct JointLimits { public float min, max, bounciness; }
	public struct JointSpring { public float spring, damper, targetPosition; }
	public struct SoftJointLimit { public float limit, bounciness, contactDistance; }

	/// <summary>
	/// Joints are data only: none constrains a body, breaks or drives a motor, unlike in Unity.
	/// </summary>
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 axis = Vector3.right, anchor, connectedAnchor;
		public bool enableCollision, enablePreprocessing = true;
		public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
	}

	public class HingeJoint : Joint
	{
		public JointMotor motor;
		public JointLimits limits;
		public JointSpring spring;
		public bool useMotor, useLimits, useSpring;
	}

	public class CharacterJoint : Joint
	{
		public Vector3 swingAxis = Vector3.up;
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit, swing2Limit;
		public bool enableProjection;
	}

	public class FixedJoint : Joint { }
}
