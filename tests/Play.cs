// Test helper: builds scenes through the host and runs frames on the engine stand-in, as the
// program does. The game keeps its state in statics, so tests run one at a time.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public static class Play
{
	public static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "playerprefs-tests.txt");

	/// <summary>Loads a scene with fresh prefs, input and log.</summary>
	public static void Load(string scene)
	{
		Reset();
		Engine.Load(scene);
	}

	public static void Reset()
	{
		File.Delete(PrefsFile);
		PlayerPrefs.UseFile(PrefsFile);
		Engine.buildScene = Scenes.Build;
		Engine.axes.Clear();
		Engine.touches.Clear();
		Engine.log.Clear();
		Engine.errors.Clear();
		Engine.quit = false;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame();
		}
		Assert.Empty(Engine.errors);
	}

	/// <summary>Clicks a GUI point (top-left origin) in the next frame.</summary>
	public static void Click(float x, float y)
	{
		Engine.click = new Vector2(x, y);
		Frames(1);
	}

	public static bool Drawn(string text)
	{
		return Engine.drawn.Any(d => d.text == text);
	}

	public static T Find<T>(string name) where T : Component
	{
		return (T)GameObject.Find(name).GetComponent(typeof(T));
	}

	/// <summary>
	/// A race scene for a track, as the car choice leaves it: the player's car 0 on grid slot 0,
	/// AI cars 1 to ncar-1 on the next slots; one frame run.
	/// </summary>
	public static CarControl Race(int track, int ncar, int nlap, bool mobile = false)
	{
		Reset();
		MenuScript.ncar = ncar;
		MenuScript.nlap = nlap;
		MenuScript.soundfx = true;
		MenuScript.zik = true;
		MenuScript.championship = false;
		MenuScript.ilang = 0;
		CarMain.mobile = mobile;
		CarMain.ntrack = track;
		CarMain.driver_car = 0;
		CarMain.computer_cars = Enumerable.Range(1, ncar - 1).ToArray();
		CarMain.computer_pos = Enumerable.Range(0, ncar).ToArray();
		Engine.Load("sc1");
		Frames(1);
		return Find<CarControl>("car0");
	}

	/// <summary>Runs the countdown: the race starts after 4 s.</summary>
	public static void Countdown()
	{
		// A frame more than 4 s, whatever the rounding of the clock.
		Frames(245);
	}

	/// <summary>Waypoint k (from 1) of the list that the cars follow.</summary>
	public static Vector3 Waypoint(int k)
	{
		return AIDriverController.wps[k - 1].position;
	}

	/// <summary>Moves a car onto each waypoint in turn, a frame at each.</summary>
	public static void Drive(string car, int fromWaypoint, int toWaypoint)
	{
		for (int k = fromWaypoint; k <= toWaypoint; k++)
		{
			GameObject.Find(car).transform.position = Waypoint(k);
			Frames(1);
		}
	}
}
