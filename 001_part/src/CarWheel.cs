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

	private float m_forwardPeakSlip;

	private float m_forwardMaxSlip;

	private float m_sidewaysPeakSlip;

	public virtual void RecalculateStuff()
	{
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
