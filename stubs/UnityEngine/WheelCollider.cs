// Stand-in for Unity's WheelCollider: keeps the wheel settings; no vehicle simulation runs, so a
// wheel counts as grounded when a ray down from it meets a collider within its suspension.
namespace UnityEngine
{
	public struct JointSpring
	{
		public float spring;
		public float damper;
		public float targetPosition;
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip;
		public float extremumValue;
		public float asymptoteSlip;
		public float asymptoteValue;
		public float stiffness;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float mass = 20f;
		public float wheelDampingRate = 0.25f;
		public float suspensionDistance = 0.3f;
		public float forceAppPointDistance;
		public JointSpring suspensionSpring = new JointSpring { spring = 35000f, damper = 4500f, targetPosition = 0.5f };
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { extremumSlip = 0.4f, extremumValue = 1f, asymptoteSlip = 0.8f, asymptoteValue = 0.5f, stiffness = 1f };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { extremumSlip = 0.2f, extremumValue = 1f, asymptoteSlip = 0.5f, asymptoteValue = 0.75f, stiffness = 1f };
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;

		public bool isGrounded
		{
			get
			{
				RaycastHit hit;
				return Physics.Raycast(transform.position, new Vector3(0f, -1f, 0f), out hit, radius + suspensionDistance);
			}
		}
	}
}
