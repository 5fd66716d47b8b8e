/*
 * Each physics step gives every WheelCollider found under the car at Awake the shared static
 * torque and forward and sideways stiffness, so all cars with this script drive alike.
 */
using System;
using UnityEngine;

/// <summary>
/// Puts the AI's torque and grip on its car's wheels.
/// </summary>
[Serializable]
public class AIDriverMotor : MonoBehaviour
{
	[NonSerialized]
	public static float forwardStifness;

	[NonSerialized]
	public static float sidewaysStifness;

	[NonSerialized]
	public static int torque;

	private Component[] wheels;

	public virtual void Awake()
	{
		wheels = GetComponentsInChildren(typeof(WheelCollider));
	}

	public virtual void FixedUpdate()
	{
		foreach (WheelCollider wheel in wheels)
		{
			wheel.motorTorque = torque;
			// The friction curve is a struct: it is changed on a copy, which must be assigned back
			// for the wheel to see it.
			WheelFrictionCurve forward = wheel.forwardFriction;
			forward.stiffness = forwardStifness;
			wheel.forwardFriction = forward;
			WheelFrictionCurve sideways = wheel.sidewaysFriction;
			sideways.stiffness = sidewaysStifness;
			wheel.sidewaysFriction = sideways;
		}
	}
}
