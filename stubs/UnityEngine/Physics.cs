// Stand-in for the engine (UnityEngine): bodies and wheels. There is no physics solver: bodies move
// only when code moves them; members that compute something do plain maths.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public Vector3 centerOfMass;
		public float maxAngularVelocity = 7f;
		public bool useConeFriction;

		/// <summary>Nothing integrates forces here.</summary>
		public void AddForce(Vector3 force)
		{
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			Vector3 center = transform.TransformPoint(centerOfMass);
			return velocity + Vector3.Cross(angularVelocity, worldPoint - center);
		}
	}

	public class Collider : Component
	{
		/// <summary>The body on this object or its nearest parent, or null.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = gameObject == null ? null : transform; t != null; t = t.parent)
				{
					Rigidbody body = t.rigidbody;
					if (body)
					{
						return body;
					}
				}
				return null;
			}
		}
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip;
		public float extremumValue;
		public float asymptoteSlip;
		public float asymptoteValue;
		public float stiffness;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		private static readonly Collider ground = new Collider();

		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public float steerAngle;
		public float motorTorque;
		public float brakeTorque;
		public float rpm;
		public WheelFrictionCurve forwardFriction;
		public WheelFrictionCurve sidewaysFriction;

		/// <summary>The ground right under the wheel: always there, level, and not moving.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			hit.point = transform.position - transform.up * radius;
			hit.normal = Vector3.up;
			hit.collider = ground;
			return true;
		}
	}
}
