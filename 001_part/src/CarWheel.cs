using System;
using UnityEngine;

/// <summary>
/// The tyre between CarControl and the WheelCollider beside it.
/// </summary>
[Serializable]
public class CarWheel : MonoBehaviour
{
	public CarFrictionCurve ForwardWheelFriction;

	public CarFrictionCurve SidewaysWheelFriction;

	public int brakeForceFactor = 1;

	public float motorForceFactor = 1f;

	public float performancePeak;

	public float sidewaysDriftFriction;

	public float staticFrictionMax;

	public float sidewaysForceFactor = 1f;

	public float motorInput;

	public float brakeInput;

	public bool serviceMode;

	public bool optimized = true;

	private WheelCollider m_wheel;

	private Skidmarks m_skidmarks;

	private int m_lastSkid = -1;

	private float m_forwardPeakSlip;

	private float m_forwardMaxSlip;

	private float m_sidewaysPeakSlip;

	private float m_sidewaysMaxSlip;

	public virtual void Start()
	{
		RecalculateStuff();
		m_skidmarks = FindObjectOfType(typeof(Skidmarks)) as Skidmarks;
	}

	/// <summary>
	/// Each curve peaks at its gripRange; past the peak it falls as steeply as it rose, down to its
	/// drift, which it reaches at its max slip.
	/// </summary>
	public virtual void RecalculateStuff()
	{
		m_forwardPeakSlip = ForwardWheelFriction.gripRange;
		m_forwardMaxSlip = getMaxSlip(ForwardWheelFriction);
		m_sidewaysPeakSlip = SidewaysWheelFriction.gripRange;
		m_sidewaysMaxSlip = getMaxSlip(SidewaysWheelFriction);
	}

	private float getMaxSlip(CarFrictionCurve curve)
	{
		return curve.gripRange * (2 - curve.drift / curve.grip);
	}

	private WheelFrictionCurve getWheelFriction(CarFrictionCurve curve, float peakSlip, float maxSlip, float stiffness)
	{
		WheelFrictionCurve friction = new WheelFrictionCurve();
		friction.extremumSlip = peakSlip;
		friction.extremumValue = curve.grip;
		friction.asymptoteSlip = maxSlip;
		friction.asymptoteValue = curve.drift;
		friction.stiffness = stiffness;
		return friction;
	}

	public virtual void FixedUpdate()
	{
		if (!optimized)
		{
			RecalculateStuff();
		}
		WheelCollider wheel = getWheelCollider();
		// A slip in m/s gives the force of the curve's rising side, times the wheel's radius.
		float forceBySlip = ForwardWheelFriction.grip / ForwardWheelFriction.gripRange * wheel.radius;
		wheel.motorTorque = motorInput * forceBySlip * motorForceFactor;
		wheel.brakeTorque = brakeInput * forceBySlip * brakeForceFactor;
		wheel.forwardFriction = getWheelFriction(ForwardWheelFriction, m_forwardPeakSlip, m_forwardMaxSlip, 1);
		wheel.sidewaysFriction = getWheelFriction(SidewaysWheelFriction, m_sidewaysPeakSlip, m_sidewaysMaxSlip, sidewaysForceFactor);
		WheelHit hit;
		if (wheel.GetGroundHit(out hit))
		{
			// A wheel sliding sideways past its peak lays a skid mark, darker the further past.
			Vector3 side = Quaternion.AngleAxis(wheel.steerAngle, transform.up) * transform.right;
			float slip = Mathf.Abs(Vector3.Dot(wheel.attachedRigidbody.GetPointVelocity(hit.point), side));
			if (slip > m_sidewaysPeakSlip)
			{
				m_lastSkid = m_skidmarks.AddSkidMark(hit.point, hit.normal, (slip - m_sidewaysPeakSlip) / (m_sidewaysMaxSlip - m_sidewaysPeakSlip), wheel.radius, m_lastSkid);
			}
			else
			{
				m_lastSkid = -1;
			}
		}
	}

	public virtual float getForwardPeakSlip()
	{
		return m_forwardPeakSlip;
	}

	public virtual float getForwardMaxSlip()
	{
		return m_forwardMaxSlip;
	}

	public virtual float getSidewaysPeakSlip()
	{
		return m_sidewaysPeakSlip;
	}

	public virtual WheelCollider getWheelCollider()
	{
		if (m_wheel == null)
		{
			m_wheel = GetComponent(typeof(WheelCollider)) as WheelCollider;
		}
		return m_wheel;
	}
}
