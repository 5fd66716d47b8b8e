using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>AI cars on track 0 (oppwp 35), driven through the waypoints by moving them.</summary>
public class AITests
{
	[Fact]
	public void AICarLapsCountInThePlayersRankAndItsFinishShowsItsRow()
	{
		CarControl car = Play.Race(0, 2, 2);
		Play.Countdown();
		Play.Drive("car1", 1, 48);
		Assert.Contains("finishedlap:1", Engine.log);
		Play.Drive("car0", 1, 48);
		Assert.True(Play.Drawn("intermediate rank : 2nd"));
		Play.Drive("car1", 1, 48);
		Assert.Contains("finished:1", Engine.log);
		Assert.True(Play.Drawn("1st :"));
		Assert.True(Play.Drawn("Toyota Celica GT4"));
	}

	[Fact]
	public void AILapIsArmedOnlyPastOppwpCountedOnceAndTheFinishReportedOnce()
	{
		CarControl car = Play.Race(0, 2, 2);
		Play.Countdown();
		GameObject.Find("car1").transform.position = Play.Waypoint(48);
		Play.Frames(2);
		Assert.Equal(0, car.laps[1]);
		Play.Drive("car1", 1, 48);
		Play.Frames(5);
		Assert.Equal(1, car.laps[1]);
		Play.Drive("car1", 1, 48);
		Play.Drive("car1", 1, 48);
		Assert.Equal(1, car.laps[1]);
		Assert.Equal(1, Engine.log.Count(l => l == "finished:1"));
		Assert.Equal(1, car.nfinished);
	}

	[Fact]
	public void CurrentWaypointFollowsTheCar()
	{
		Play.Race(0, 3, 2);
		Play.Drive("car2", 1, 5);
		Assert.Equal(5, AIDriverController.currentwps[2]);
		Assert.Equal(0, AIDriverController.currentwps[1]);
		// It steers toward the next waypoint, WP6, which lies ahead and to its right.
		Play.Frames(1);
		WheelCollider front = (WheelCollider)GameObject.Find("car2").transform.GetChild(0).GetComponent(typeof(WheelCollider));
		Assert.InRange(front.steerAngle, 0.1f, 45f);
		// Each heads for WP6 of its own folder: car1 (model 1) of Waypoints2, car2 (model 2) of Waypoints1.
		Play.Drive("car1", 1, 5);
		Play.Frames(1);
		foreach (var (car, folder) in new[] { ("car1", "Waypoints2"), ("car2", "Waypoints1") })
		{
			Transform body = GameObject.Find(car).transform;
			Vector3 toTarget = body.InverseTransformPoint(GameObject.Find(folder).transform.GetChild(5).position);
			front = (WheelCollider)body.GetChild(0).GetComponent(typeof(WheelCollider));
			Assert.Equal(Mathf.Atan2(toTarget.x, toTarget.z) * Mathf.Rad2Deg, front.steerAngle, 2);
		}
	}

	[Fact]
	public void AStuckAICarRespawnsAfterTheCountdownOnAWaypointWithNoCarNearIt()
	{
		Play.Race(0, 2, 2);
		Vector3 grid = GameObject.Find("car1").transform.position;
		// The player's car keeps moving on WP47, so it is not stuck itself.
		for (int frame = 0; frame < 560; frame++)
		{
			GameObject.Find("car0").transform.position = Play.Waypoint(47) + Vector3.up * 0.05f * (frame % 2);
			Play.Frames(1);
			if (frame == 500)
			{
				Assert.Equal(grid, GameObject.Find("car1").transform.position);
			}
		}
		Assert.Equal(Play.Waypoint(46) + Vector3.up * 2f, GameObject.Find("car1").transform.position);
		// Standing on WP46, it heads for WP47.
		Assert.Equal(46, AIDriverController.currentwps[1]);
	}
}
