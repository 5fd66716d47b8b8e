using System;
using UnityEngine;

/// <summary>
/// Puts an AI car that has not moved for 5 s, once the countdown is over, back on an earlier
/// waypoint, as CarControl does for the player's car.
/// </summary>
[Serializable]
public class AIRespawnController : MonoBehaviour
{
	[NonSerialized]
	public static int ncar;

	private float startTime;

	private Vector3 oldPosition;

	private float stuckTime;

	public virtual void Start()
	{
		startTime = Time.time;
		oldPosition = transform.position;
	}

	public virtual void Update()
	{
		if (Time.time - startTime < 4)
		{
			return;
		}
		if (Vector3.Distance(oldPosition, transform.position) < 0.02f)
		{
			stuckTime += Time.deltaTime;
		}
		else
		{
			stuckTime = 0;
		}
		oldPosition = transform.position;
		if (stuckTime < 5)
		{
			return;
		}
		// From two waypoints behind the one it heads for, up to three waypoints are tried, stepping
		// back one at a time, for one with no other car within 12 units.
		AIDriverController driver = GetComponent(typeof(AIDriverController)) as AIDriverController;
		int count = driver.waypoints.Count;
		int wp = (AIDriverController.currentwps[driver.icar] - 2 + count) % count;
		for (int tries = 0; tries < 3; tries++, wp = (wp - 1 + count) % count)
		{
			Transform way = driver.waypoints[wp];
			bool free = true;
			for (int i = 0; i < ncar; i++)
			{
				GameObject other = GameObject.Find("car" + i);
				if (other != gameObject && Vector3.Distance(other.transform.position, way.position) < 12)
				{
					free = false;
				}
			}
			if (free)
			{
				transform.position = way.position + Vector3.up * 2;
				transform.rotation = way.rotation;
				AIDriverController.currentwps[driver.icar] = wp;
				stuckTime = 0;
				oldPosition = transform.position;
				return;
			}
		}
	}
}
