using System;
using UnityEngine;

[Serializable]
public class AIDriverMotor : MonoBehaviour
{
	[NonSerialized]
	public static float forwardStifness;

	[NonSerialized]
	public static float sidewaysStifness;

	[NonSerialized]
	public static int torque;
}
