using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AIDriverController : MonoBehaviour
{
	[NonSerialized]
	public static int endx1;

	[NonSerialized]
	public static int endx2;

	[NonSerialized]
	public static int endz1;

	[NonSerialized]
	public static int endz2;

	[NonSerialized]
	public static int totallap;

	[NonSerialized]
	public static int oppwp;

	[NonSerialized]
	public static GameObject playerCar;

	/// <summary>
	/// The waypoints of the track, shared by every car.
	/// </summary>
	[NonSerialized]
	public static List<Transform> wps = new List<Transform>();

	/// <summary>
	/// The waypoint each car is heading for, by grid index (0 the player).
	/// </summary>
	[NonSerialized]
	public static int[] currentwps = new int[8];

	public int ncar;

	public int icar;
}
