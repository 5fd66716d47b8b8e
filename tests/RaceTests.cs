/*
 * Sets up races through Play.Race and checks the grid, the track settings copied into CarMain and
 * the AI classes, the countdown, CarControl's input, steering and traction maths, lap counting,
 * wrong-way detection, ranking, records and respawn. Most tests run the countdown first, because
 * the player's car stays kinematic until about four seconds have passed. Cars are then moved by
 * placing them on waypoints, one frame at a time, which the lap and wrong-way checks watch.
 * Records are read from the PlayerPrefs keys ranks and times followed by the track number.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A race on track 0 (grid heading +x, finish box x 78..84, z -50..-25, dista 38, oppwp 35) with
/// the host's loop of 48 waypoints, WP48 in the finish box.
/// </summary>
public class RaceTests
{
	private static Vector3 At(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	[Fact]
	public void SetUpPlacesThePlayerAndAICarsOnTheGridWithTheTracksSettings()
	{
		// The player's car faces +x (yaw 90). car1 sits 10 back in z and car3 another 20 back in
		// x, and a four-car race has no car4.
		CarControl car = Play.Race(0, 4, 2);
		Assert.Equal(new Vector3(78f, -9f, -30f), At("car0"));
		Assert.Equal(90f, car.transform.eulerAngles.y, 3);
		Assert.Equal(new Vector3(78f, -9f, -40f), At("car1"));
		Assert.Equal(new Vector3(58f, -9f, -40f), At("car3"));
		Assert.Null(GameObject.Find("car4"));
		Assert.Same(car.transform, SmoothFollow2D.target);
		Assert.Equal(new[] { 78, 84, -50, -25, 38, 35 }, new[] { CarMain.endx1, CarMain.endx2, CarMain.endz1, CarMain.endz2, CarMain.dista, CarMain.oppwp });
		// The AI side gets the finish bounds, oppwp, the two laps and the track's torque of 75.
		Assert.Equal(new[] { 78, 84, 35, 2, 75 }, new[] { AIDriverController.endx1, AIDriverController.endx2, AIDriverController.oppwp, AIDriverController.totallap, AIDriverMotor.torque });
		AIDriverController ai = Play.Find<AIDriverController>("car3");
		Assert.Equal(3, ai.ncar);
		Assert.Equal(3, ai.icar);
		Assert.Equal("Waypoints2", Play.Find<AIWaypointEditor>("car3").folderName);
		Assert.Same(car.gameObject, AIDriverController.playerCar);
		// The cars follow all 48 points of the host's loop.
		Assert.Equal(48, AIDriverController.wps.Count);
	}

	[Fact]
	public void EveryTrackHasIceOrAsphaltHandlingAndEightGridSlotsInPairs()
	{
		for (int track = 0; track < 10; track++)
		{
			CarControl car = Play.Race(track, 8, 1);
			// Tracks 3 and 8 use ice handling: steer max 70 instead of 60, forward stiffness 0.035
			// instead of 0.1 and grip 380 instead of 480. On every track each grid pair is 8 to 15
			// apart.
			bool ice = track == 3 || track == 8;
			Assert.Equal(ice ? 70 : 60, CarMain.h_steermax);
			Assert.Equal(ice ? 0.035f : 0.1f, AIDriverMotor.forwardStifness);
			Assert.Equal(ice ? 380f : 480f, car.ForwardWheelFriction.grip);
			for (int slot = 0; slot < 8; slot += 2)
			{
				Assert.InRange(Vector3.Distance(At("car" + slot), At("car" + (slot + 1))), 8f, 15f);
			}
			Assert.Equal("DAF Truck", CarMain.cars_name[7]);
		}
	}

	[Fact]
	public void DrivingCountsDownThenTheAxesDriveGearMotorBrakeAndSteer()
	{
		CarControl car = Play.Race(0, 4, 2);
		// The countdown shows 3, then 2 after 90 frames, 1 after 60 more and go after 60 more; the
		// car turns dynamic only after 32 further frames.
		Assert.True(Play.Drawn("3"));
		Play.Frames(90);
		Assert.True(Play.Drawn("2"));
		Play.Frames(60);
		Assert.True(Play.Drawn("1"));
		Play.Frames(60);
		Assert.True(Play.Drawn("go"));
		Assert.True(car.rigidbody.isKinematic);
		Play.Frames(32);
		Assert.False(car.rigidbody.isKinematic);
		// The lap line shows lap 1 of 2 followed by the running time.
		Assert.StartsWith("LAP: 1/2 - 00:00:", Engine.drawn.First(d => d.text.StartsWith("LAP")).text);
		// Full throttle with full right steering selects drive. The inner front wheel FR takes the
		// full 45 degrees, and the outer FL turns less.
		Engine.axes["Vertical"] = 1f;
		Engine.axes["Horizontal"] = 1f;
		Play.Frames(2);
		Assert.Equal("D", car.getGear());
		Assert.Equal(1f, car.getMotor());
		Assert.Equal(1f, car.steerInput);
		Assert.True(car.WheelRL.getWheelCollider().motorTorque > 0f);
		Assert.Equal(45f, car.WheelFR.getWheelCollider().steerAngle, 3);
		Assert.InRange(car.WheelFL.getWheelCollider().steerAngle, 1f, 44f);
		// The back pedal then selects reverse with negative motor torque.
		Engine.axes["Vertical"] = -1f;
		Play.Frames(2);
		Assert.Equal("R", car.getGear());
		Assert.True(car.WheelRL.getWheelCollider().motorTorque < 0f);
	}

	[Fact]
	public void OnAPhoneTheTouchZonesSteerAndBrake()
	{
		CarControl car = Play.Race(0, 4, 2, true);
		Play.Countdown();
		// On a phone a held touch in the left zone steers fully left while the car keeps driving
		// at full motor.
		Engine.touches.Add(new Touch { position = new Vector2(40, 320), phase = TouchPhase.Stationary });
		Play.Frames(1);
		Assert.Equal(-1f, car.steerInput);
		Assert.Equal("D", car.getGear());
		Assert.Equal(1f, car.getMotor());
		Assert.True(Play.Drawn("leftarrowhoover"));
		Engine.touches.Clear();
		// A touch at 250, 50 hits the brake zone: steering returns to 0 and the gear is reverse
		// with motor 0.8.
		Engine.touches.Add(new Touch { position = new Vector2(250, 50), phase = TouchPhase.Stationary });
		Play.Frames(1);
		Assert.Equal(0f, car.steerInput);
		Assert.Equal("R", car.getGear());
		Assert.Equal(0.8f, car.getMotor());
		Assert.True(Play.Drawn("brakereversehoover"));
	}

	[Fact]
	public void GearFollowsSpeedAndPedals()
	{
		CarControl car = Play.Race(0, 4, 2);
		Play.Countdown();
		// At rest, the back pedal gives reverse with full motor and no brake.
		Engine.axes["Vertical"] = -1f;
		Play.Frames(1);
		Assert.Equal(-1, car.gearInput);
		Assert.Equal(1f, car.motorInput);
		Assert.Equal(0f, car.brakeInput);
		// Moving forward, the same pedal brakes in drive.
		car.rigidbody.velocity = car.transform.forward * 5f;
		Play.Frames(1);
		Assert.Equal(1, car.gearInput);
		Assert.Equal(0f, car.motorInput);
		Assert.Equal(1f, car.brakeInput);
		// Let go at rest, the gear drops to neutral.
		car.rigidbody.velocity = Vector3.zero;
		Engine.axes["Vertical"] = 0f;
		Play.Frames(1);
		Assert.Equal(0, car.gearInput);
		Assert.Equal("N", car.getGear());
	}

	[Fact]
	public void SteeringFollowsAckermannWithTheInnerWheelTakingTheCommand()
	{
		CarControl car = Play.Race(0, 4, 2);
		// Front wheels 1.6 apart, 2.6 from the rear ones.
		float inner = 45f * 0.5f;
		float outer = Mathf.Atan(1f / (Mathf.Tan((90f - inner) * Mathf.Deg2Rad) + 1.6f / 2.6f)) * Mathf.Rad2Deg;
		car.steerInput = 0.5f;
		car.CalculateSteerAngles();
		Assert.Equal(inner, car.getSteerR(), 3);
		Assert.Equal(outer, car.getSteerL(), 3);
		// A left command swaps the roles, making the left wheel the inner one, and both angles
		// turn negative.
		car.steerInput = -0.5f;
		car.CalculateSteerAngles();
		Assert.Equal(-inner, car.getSteerL(), 3);
		Assert.Equal(-outer, car.getSteerR(), 3);
	}

	[Fact]
	public void TractionCapsLowSpeedDriveAtThePeakFadesItAtHighSpeedAndTheHandbrakeLocks()
	{
		CarControl car = Play.Race(0, 4, 2);
		CarWheel wheel = car.WheelRL;
		Assert.Equal(3.5f, wheel.getForwardPeakSlip());
		// Max slip is 3.5 × (2 − 180/480) = 3.5 × 1.625 = 5.6875.
		Assert.Equal(3.5f * (2f - 180f / 480f), wheel.getForwardMaxSlip(), 4);
		car.motorInput = 1f;
		// At rest a drive of 2 passes unchanged, while −10 is clamped to minus the peak slip,
		// −3.5.
		car.ApplyTraction(wheel, 2f, 0f, 0f);
		Assert.Equal(2f, wheel.motorInput);
		car.ApplyTraction(wheel, -10f, 0f, 0f);
		Assert.Equal(-3.5f, wheel.motorInput);
		// At 20 m/s the peak fades from motorMax - peak (8.5) to maxSpeed (40).
		car.rigidbody.velocity = car.transform.forward * 20f;
		car.ApplyTraction(wheel, 6f, 0f, 0f);
		// Worked: (20 − 8.5) / 31.5 = 11.5 / 31.5 ≈ 0.365 of the fade leaves 0.635 of the peak,
		// about 2.22, and 6 / 12 halves that to about 1.11.
		Assert.Equal(3.5f * (1f - 11.5f / 31.5f) * 6f / 12f, wheel.motorInput, 4);
		car.motorInput = 0f;
		// With no motor and both brake inputs at 1, the brake goes to max slip plus 0.05, so the
		// wheel locks.
		car.ApplyTraction(wheel, 0f, 1f, 1f);
		Assert.Equal(wheel.getForwardMaxSlip() + 0.05f, wheel.brakeInput, 4);
	}

	[Fact]
	public void LapsAreCountedInTheFinishBoxUntilTheFinishWhichSavesTheRecords()
	{
		CarControl car = Play.Race(0, 4, 2);
		Play.Countdown();
		// Driving all 48 waypoints ends in the finish box and logs the first lap for car 0.
		Play.Drive("car0", 1, 48);
		Assert.Contains("finishedlap:0", Engine.log);
		Assert.True(Play.Drawn("intermediate rank : 1st"));
		Assert.StartsWith("LAP: 2/2", Engine.drawn.First(d => d.text.StartsWith("LAP")).text);
		Play.Frames(60);
		// The second lap takes 48 frames, about 0.8 s, since 240 frames make the four-second
		// countdown; the saved record brackets that.
		Play.Drive("car0", 1, 48);
		Assert.Contains("finished:0", Engine.log);
		Assert.True(Play.Drawn("1st :"));
		Assert.True(Play.Drawn("Ferrari GT 2005"));
		Assert.Equal(1, PlayerPrefs.GetInt("ranks0", 100));
		float lap = PlayerPrefs.GetFloat("times0", 10000f);
		Assert.InRange(lap, 0.7f, 0.9f);
		Assert.Equal(1, car.laps[0]);
		// Next, under the table, leaves a single race for Inter.
		Play.Click(480, 420);
		Assert.Equal("Inter", Engine.loadedScene);
		Engine.Load("Menu");
		Play.Frames(1);
		Play.Click(500, 580);
		// The hall of fame shows the record as 00:00 plus its hundredths: 0.8 s gives 00:00:80.
		Assert.True(Play.Drawn("00:00:" + Mathf.Floor(lap * 100)));
	}

	[Fact]
	public void ALapIsArmedOnlyPastOppwpAndCountedOnceInTheBox()
	{
		CarControl car = Play.Race(0, 4, 3);
		Play.Countdown();
		// Starting on WP48 in the box counts nothing, because a lap is armed only past oppwp 35.
		// Reaching WP36 arms it, and a jump off the route is ignored. Finishing the loop into the
		// box then counts exactly one lap, even over five more frames there.
		GameObject.Find("car0").transform.position = Play.Waypoint(48);
		Play.Frames(2);
		Assert.Equal(0, car.laps[0]);
		Play.Drive("car0", 1, 36);
		GameObject.Find("car0").transform.position = new Vector3(0f, -9f, 0f);
		Play.Frames(1);
		Play.Drive("car0", 37, 48);
		Play.Frames(5);
		Assert.Equal(1, car.laps[0]);
	}

	[Fact]
	public void WrongWayIsSetPastNineTenthsOfDistaAndClearedFiveUnitsBack()
	{
		CarControl car = Play.Race(0, 4, 2);
		Play.Countdown();
		// The car is placed on the line from WP6 back through WP5. Wrong way shows only beyond 0.9
		// × 38 = 34.2 units past WP5, so 30 units does not trigger it and 35 does.
		Play.Drive("car0", 1, 5);
		Vector3 target = Play.Waypoint(6);
		Vector3 back = (Play.Waypoint(5) - target).normalized;
		float reached = Vector3.Distance(Play.Waypoint(5), target);
		foreach (float away in new[] { 30f, 35f })
		{
			GameObject.Find("car0").transform.position = target + back * (reached + away);
			Play.Frames(1);
			Assert.Equal(away > 0.9f * 38f, Play.Drawn("wrong way"));
		}
		Assert.True(Play.Drawn("go back"));
		// Once set, it clears only after coming 5 units back: 4 back (31 away) keeps it and 6 back
		// (29 away) clears it, though both are under 34.2.
		foreach (float on in new[] { 4f, 6f })
		{
			GameObject.Find("car0").transform.position = target + back * (reached + 35f - on);
			Play.Frames(1);
			Assert.Equal(on < 5f, Play.Drawn("wrong way"));
		}
	}

	[Fact]
	public void CompleteLapRanksByLapsAndMarksOnlyTheFastestLapBest()
	{
		CarControl car = Play.Race(0, 4, 4);
		Play.Countdown();
		// Car 2 completes a lap first, so car 0's 600-frame lap ranks 2nd at about 10 s and is not
		// marked best.
		car.CompleteLap(2);
		Play.Frames(600);
		car.CompleteLap(0);
		Assert.Equal("2nd", car.lapplace);
		Assert.StartsWith("00:10:", car.laptimest);
		Assert.False(car.bestlap);
		Play.Frames(300);
		// A 300-frame lap brings car 0 level on laps and ranks it 1st as the fastest so far. The
		// slower 480-frame lap is not best, and the record stays near 5 s.
		car.CompleteLap(0);
		Assert.Equal("1st", car.lapplace);
		Assert.True(car.bestlap);
		Play.Frames(480);
		car.CompleteLap(0);
		Assert.False(car.bestlap);
		Assert.InRange(PlayerPrefs.GetFloat("times0", 0f), 4.9f, 5.1f);
	}

	[Fact]
	public void CompletedAddsAFinishRowAndKeepsOnlyBetterRecords()
	{
		CarControl car = Play.Race(0, 4, 2);
		Play.Countdown();
		// The stored record is rank 1 in 2 s. Car 2 finishes first, and car 0 follows after 185
		// frames, about 3.1 s.
		PlayerPrefs.SetInt("ranks0", 1);
		PlayerPrefs.SetFloat("times0", 2f);
		car.Completed(2);
		Play.Frames(185);
		car.Completed(0);
		Assert.Equal(new[] { "1st :", "2nd :" }, car.es1.Take(2));
		Assert.Equal(new[] { "Ford Pick Up", "Ferrari GT 2005" }, car.es2.Take(2));
		Assert.StartsWith("00:03:", car.es3[1]);
		// encar holds the car numbers in finishing order.
		Assert.Equal(new[] { 2, 0 }, car.encar.Take(2));
		Assert.Equal(1, PlayerPrefs.GetInt("ranks0", 0));
		Assert.Equal(2f, PlayerPrefs.GetFloat("times0", 0f));
		// Rank 2 and 3.1 s are both worse than the record, which stays. Raising the stored time to
		// 10 s lets the same finish save its 3.1 s.
		PlayerPrefs.SetFloat("times0", 10f);
		car.Completed(0);
		Assert.InRange(PlayerPrefs.GetFloat("times0", 0f), 3f, 3.2f);
	}

	[Fact]
	public void AStuckCarRespawnsOnAnEarlierWaypointWithNoCarNearIt()
	{
		CarControl car = Play.Race(0, 2, 2);
		Play.Countdown();
		// Car 1 keeps moving on WP48, so it is not stuck itself.
		for (int frame = 0; frame < 310; frame++)
		{
			GameObject.Find("car1").transform.position = Play.Waypoint(48) + Vector3.up * 0.05f * (frame % 2);
			Play.Frames(1);
		}
		// Car 0 sits still for 310 frames and then respawns 2 above WP47 with WP47's rotation,
		// since car 1 occupies WP48.
		Assert.Equal(Play.Waypoint(47) + Vector3.up * 2f, At("car0"));
		Assert.Equal(AIDriverController.wps[46].rotation.eulerAngles, car.transform.eulerAngles);
	}

	[Fact]
	public void ExitLeavesTheRaceForInterAndStopsTheMusic()
	{
		Play.Race(0, 4, 2);
		AudioSource music = Play.Find<AudioSource>("Main Camera");
		Assert.True(music.isPlaying);
		// The exit button at 870, 30 loads Inter and stops the camera's music.
		Play.Click(870, 30);
		Assert.Equal("Inter", Engine.loadedScene);
		Assert.False(music.isPlaying);
	}
}
