using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives an AI car from waypoint to waypoint, counts its laps in the finish box and reports them
/// to the player's CarControl.
/// </summary>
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
	/// The waypoints of the track that the player's car follows.
	/// </summary>
	[NonSerialized]
	public static List<Transform> wps = new List<Transform>();

	/// <summary>
	/// The waypoint each car is heading for, by grid index (0 the player).
	/// </summary>
	[NonSerialized]
	public static int[] currentwps = new int[8];

	/// <summary>
	/// The waypoints of this car's own folder, which it follows.
	/// </summary>
	[NonSerialized]
	public List<Transform> waypoints;

	public int ncar;

	public int icar;

	public float maxSteerAngle = 45f;

	private List<WheelCollider> frontWheels;

	private int nlap = 1;

	private bool newlap;

	private bool finished;

	public virtual void Awake()
	{
		waypoints = (GetComponent(typeof(AIWaypointEditor)) as AIWaypointEditor).getWaypoints();
		wps = waypoints;
		currentwps = new int[CarMain.ncar];
		// The wheels ahead of the car's centre steer.
		frontWheels = new List<WheelCollider>();
		foreach (WheelCollider wheel in GetComponentsInChildren(typeof(WheelCollider)))
		{
			if (wheel.transform.localPosition.z > 0)
			{
				frontWheels.Add(wheel);
			}
		}
	}

	public virtual void Update()
	{
		Transform target = waypoints[currentwps[icar]];
		Vector3 toTarget = transform.InverseTransformPoint(target.position);
		float steer = Mathf.Clamp(Mathf.Atan2(toTarget.x, toTarget.z) * Mathf.Rad2Deg, -maxSteerAngle, maxSteerAngle);
		foreach (WheelCollider wheel in frontWheels)
		{
			wheel.steerAngle = steer;
		}
		// As for the player's car, a lap is armed only on reaching the waypoint after oppwp.
		if (Vector3.Distance(transform.position, target.position) < CarMain.dista)
		{
			int iwp = currentwps[icar] + 1;
			if (!newlap && iwp > oppwp && iwp < oppwp + 3)
			{
				newlap = true;
			}
			if (iwp >= waypoints.Count)
			{
				iwp = 0;
			}
			currentwps[icar] = iwp;
		}
		Vector3 position = transform.position;
		if (newlap && position.x > endx1 && position.x < endx2 && position.z > endz1 && position.z < endz2)
		{
			newlap = false;
			CarControl player = playerCar.GetComponent(typeof(CarControl)) as CarControl;
			if (nlap == totallap && !finished)
			{
				player.Completed(ncar);
				finished = true;
			}
			if (nlap < totallap)
			{
				nlap++;
				player.CompleteLap(ncar);
			}
		}
	}
}
