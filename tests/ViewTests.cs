/*
 * Checks the race view on track 0 with two cars: the fixed cameras that CarCameras cycles, the
 * follow camera's resting offset, the skid mark mesh built from sliding wheels or from direct
 * AddSkidMark calls, and CarMain passing axis input to the player's car. Mesh contents are checked
 * only after a frame has run since the marks were added.
 */
using UnityEngine;
using Xunit;

/// <summary>Cameras, skid marks and CarMain's input, in a race on track 0.</summary>
public class ViewTests
{
	[Fact]
	public void FixedCamerasCycleThroughNoneFirstSecondNone()
	{
		CarControl car = Play.Race(0, 2, 1);
		CarCameras cameras = Play.Find<CarCameras>("car0");
		Camera first = cameras.FixedCameras[0];
		Camera second = cameras.FixedCameras[1];
		// Both cameras start off, and each Next moves one step through none, first, second, none.
		Assert.False(first.enabled || second.enabled);
		cameras.Next();
		Play.Frames(1);
		Assert.True(first.enabled && !second.enabled);
		cameras.Next();
		Assert.True(!first.enabled && second.enabled);
		// With showFixedCams off, the active camera is disabled on the next frame; the following
		// Next lands back on none, so both stay off.
		cameras.showFixedCams = false;
		Play.Frames(1);
		Assert.False(second.enabled);
		cameras.Next();
		cameras.showFixedCams = true;
		Play.Frames(1);
		Assert.False(first.enabled || second.enabled);
	}

	[Fact]
	public void FollowCameraSettlesAboveAndBehindTheCarAndPlaysTheMusic()
	{
		CarControl car = Play.Race(0, 2, 1);
		// Facing yaw 0, the camera rests at offset (0, 25, 31) from the car after 300 frames.
		car.transform.eulerAngles = Vector3.zero;
		Play.Frames(300);
		Transform camera = GameObject.Find("Main Camera").transform;
		Vector3 offset = camera.position - car.transform.position;
		Assert.Equal(0f, offset.x, 2);
		Assert.Equal(25f, offset.y, 2);
		Assert.Equal(31f, offset.z, 2);
		Assert.True(Play.Find<AudioSource>("Main Camera").isPlaying);
	}

	[Fact]
	public void WheelsSlidingSidewaysLaySkidMarks()
	{
		CarControl car = Play.Race(0, 2, 1);
		Mesh mesh = Play.Find<MeshFilter>("Skidmarks").mesh;
		// A 10-unit sideways slide lays nothing on the first frame. On the second it lays one quad
		// per wheel at full alpha, placed 0.35 below the wheel centre and lifted 0.02.
		car.rigidbody.velocity = car.transform.right * 10f;
		Play.Frames(1);
		Assert.Empty(mesh.vertices);
		Play.Frames(1);
		// Four wheels, one quad each, at full intensity.
		Assert.Equal(16, mesh.vertices.Length);
		Assert.Equal(1f, mesh.colors[15].a);
		Assert.Equal(car.WheelRR.transform.position.y - 0.35f + 0.02f, mesh.vertices[15].y, 3);
		// A slower 3-unit slide adds nothing, and the first frame of the next fast slide lays
		// nothing again, leaving 16 vertices.
		car.rigidbody.velocity = car.transform.right * 3f;
		Play.Frames(2);
		car.rigidbody.velocity = car.transform.right * 10f;
		Play.Frames(1);
		Assert.Equal(16, mesh.vertices.Length);
	}

	[Fact]
	public void SkidMarksJoinStripsOverwriteTheOldestAndFadeTheOlderHalf()
	{
		Play.Race(0, 2, 1);
		Skidmarks marks = Play.Find<Skidmarks>("Skidmarks");
		Mesh mesh = Play.Find<MeshFilter>("Skidmarks").mesh;
		// A negative intensity is refused with −1. Passing −1 as the previous index starts a new
		// strip, and 0.5 is stored in slot 0.
		Assert.Equal(-1, marks.AddSkidMark(Vector3.zero, Vector3.up, -0.5f, 1f, -1));
		int last = marks.AddSkidMark(Vector3.zero, Vector3.up, 0.5f, 1f, -1);
		Assert.Equal(0, last);
		last = marks.AddSkidMark(new Vector3(0f, 0f, 2f), Vector3.up, 2f, 1f, last);
		Assert.Equal(1, last);
		Play.Frames(1);
		// Slots 0 and 1 make one quad from vertices 0 to 3. Width 1 puts the edges at x ±0.5,
		// lifted 0.02, and intensity 2 is clamped to alpha 1.
		Assert.Equal(new[] { 0, 2, 1, 2, 3, 1 }, mesh.triangles);
		Assert.Equal(new Vector3(-0.5f, 0.02f, 2f), mesh.vertices[2]);
		Assert.Equal(new Vector3(0.5f, 0.02f, 2f), mesh.vertices[3]);
		Assert.Equal(0.5f, mesh.colors[0].a);
		Assert.Equal(1f, mesh.colors[2].a);
		// Mark i lies at z 2i, so mark 1024, which reuses slot 0, sits at z 2048.
		for (int i = 2; i < 1030; i++)
		{
			last = marks.AddSkidMark(new Vector3(0f, 0f, i * 2f), Vector3.up, 1f, 1f, last);
		}
		Play.Frames(1);
		// Marks 1024 to 1029 took slots 0 to 5; quads whose last section was overwritten are
		// left out, and fade from nothing at mark 6 to full at mark 518.
		Assert.Equal(1022 * 4, mesh.vertices.Length);
		Assert.Equal(new Vector3(-0.5f, 0.02f, 2048f), mesh.vertices[2]);
		Assert.Equal(Mathf.InverseLerp(6f, 518f, 1023f), mesh.colors[2].a);
		// Near the old end, InverseLerp(6, 518, 7) = 1/512 ≈ 0.002, almost transparent.
		Assert.Equal(Mathf.InverseLerp(6f, 518f, 7f), mesh.colors[6 * 4 + 2].a, 4);
	}

	[Fact]
	public void CarMainSendsInputToThePlayersCarWithOrWithoutStopBeforeReverse()
	{
		CarControl car = Play.Race(0, 2, 1);
		CarMain main = Play.Find<CarMain>("CarMain");
		// At rest the back axis gives reverse with full motor, and half right steering passes
		// through as 0.5.
		Engine.axes["Vertical"] = -1f;
		Engine.axes["Horizontal"] = 0.5f;
		Play.Frames(1);
		Assert.Equal(-1, car.gearInput);
		Assert.Equal(1f, car.motorInput);
		Assert.Equal(0.5f, car.steerInput);
		// Requiring a stop, the reverse pedal brakes a car rolling forward; let go at a
		// standstill, the forward pedal then picks drive.
		main.reverseRequiresStop = true;
		// Drive with a forward speed of 5 stands for a car rolling forward.
		car.gearInput = 1;
		car.rigidbody.velocity = car.transform.forward * 5f;
		Play.Frames(1);
		Assert.Equal(1, car.gearInput);
		Assert.Equal(0f, car.motorInput);
		Assert.Equal(1f, car.brakeInput);
		car.rigidbody.velocity = Vector3.zero;
		Engine.axes["Vertical"] = 0f;
		Play.Frames(1);
		Assert.Equal(0, car.gearInput);
		// From neutral at rest, the forward axis selects drive with full motor.
		Engine.axes["Vertical"] = 1f;
		Play.Frames(1);
		Assert.Equal(1, car.gearInput);
		Assert.Equal(1f, car.motorInput);
	}
}
