/*
 * Drives championships through the game's scenes with the Play helpers and checks the scene order,
 * the results rows and the records saved in PlayerPrefs. Championship starts from Play.Race(0, 2,
 * 1), marks the run as a championship with computer car 5, loads select_champs and clicks (870,
 * 300) once per type before the click at (480, 580). The tests then read and set statics shared
 * across scenes, on CarControl, CarMain, AIDriverController and SelectChamp, as well as stored
 * prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A championship with two cars of one lap a race: the race's and the results' next buttons sit
/// at (410, 348) on a 960 × 640 screen.
/// </summary>
public class ChampionshipTests
{
	private static void Championship(int type)
	{
		Play.Race(0, 2, 1);
		MenuScript.championship = true;
		CarMain.computer_cars = new[] { 5 };
		Engine.Load("select_champs");
		Play.Frames(1);
		// The loop runs type times, so type 0 clicks (870, 300) not at all and type 1 clicks it
		// once.
		for (int i = 0; i < type; i++)
		{
			Play.Click(870, 300);
		}
		Play.Click(480, 580);
		Play.Frames(1);
	}

	[Fact]
	public void ChampionshipRunsItsRacesWithResultsBetweenAndSavesTheFinalRecord()
	{
		Championship(0);
		for (int track = 0; track < 5; track++)
		{
			Assert.Equal(track, CarMain.ntrack);
			Play.Countdown();
			Play.Drive("car0", 1, 48);
			Play.Click(480, 370);
			Assert.Equal("Results", Engine.loadedScene);
			Play.Frames(1);
			Assert.True(Play.Drawn(track < 4 ? "championship intermediate results" : "championship final results"));
			Assert.True(Play.Drawn("1st :"));
			Assert.True(Play.Drawn("Ferrari GT 2005"));
			Assert.True(Play.Drawn("2nd :"));
			Assert.True(Play.Drawn("Porshe 911"));
			Play.Click(480, 370);
			Play.Frames(1);
		}
		Assert.Equal("Inter", Engine.loadedScene);
		Assert.Equal(1, PlayerPrefs.GetInt("ranks10", 100));
		float total = CarControl.fulltime[0];
		Assert.InRange(total, 4f, 5f);
		Assert.Equal(total, PlayerPrefs.GetFloat("times10", 0f));
		Engine.Load("Menu");
		Play.Frames(1);
		Play.Click(500, 580);
		// The "00:0" prefix holds only because the total is checked to lie from 4 to 5 seconds; a
		// total of 4.5, for example, gives Floor 4 and Floor(0.5 * 100) = 50, so the text is
		// 00:04:50.
		Assert.True(Play.Drawn("00:0" + Mathf.Floor(total) + ":" + Mathf.Floor((total - Mathf.Floor(total)) * 100)));
	}

	[Fact]
	public void ACarThatDidNotFinishGetsATimeProjectedFromItsLapsAndWaypoint()
	{
		Championship(1);
		Play.Countdown();
		CarControl car = Play.Find<CarControl>("car0");
		car.Completed(0);
		CarMain.totallap = 3;
		car.laps[5] = 1;
		AIDriverController.currentwps[1] = 24;
		CarControl.zetimestart = Time.realtimeSinceStartup - 120f;
		car.nextLevel();
		Assert.Equal(600f, CarControl.fulltime[5], 2);
		Assert.Equal(0f, CarControl.fulltime[1]);
		Play.Frames(1);
		Assert.Equal("Results", Engine.loadedScene);
	}

	[Fact]
	public void ResultsRankCarsWithATimeKeepOnlyBetterRecordsAndLeadToTheNextRaceOrInter()
	{
		MenuScript.ilang = 0;
		MenuScript.ncar = 3;
		CarMain.ncar = 3;
		CarMain.driver_car = 0;
		SelectChamp.typetrack = 2;
		SelectChamp.endtrack = 10;
		foreach (bool saved in new[] { false, true })
		{
			Play.Reset();
			if (saved)
			{
				PlayerPrefs.SetInt("ranks12", 1);
				PlayerPrefs.SetFloat("times12", 50f);
			}
			CarControl.fulltime = new float[8];
			CarControl.fulltime[0] = 100f;
			CarControl.fulltime[5] = 90f;
			CarMain.ntrack = 9;
			Engine.Load("Results");
			Play.Frames(1);
			ResultsScript results = Play.Find<ResultsScript>("Results");
			// Car 5 at 90 seconds ranks ahead of car 0 at 100; the other slots are left at zero,
			// and the third row is then -1 and null.
			Assert.Equal(new[] { 5, 0, -1 }, results.encar.Take(3));
			Assert.Equal(new[] { "1st :", "2nd :", null }, results.es1.Take(3));
			// Car 0's 100 seconds is 1 minute and 40 seconds, which shows as 01:40:00.
			Assert.Equal("01:40:00", results.es3[1]);
			// On the saved pass, the stored rank 1 and time 50 beat the player's 2nd place and 100
			// seconds, so they stay; otherwise the player's result is written.
			Assert.Equal(saved ? 1 : 2, PlayerPrefs.GetInt("ranks12", 0));
			Assert.Equal(saved ? 50f : 100f, PlayerPrefs.GetFloat("times12", 0f));
		}
		Play.Click(480, 380);
		Assert.Equal("Inter", Engine.loadedScene);
		CarMain.ntrack = 3;
		Engine.Load("Results");
		Play.Frames(1);
		// With ntrack 3 the results scene advances it to 4, and the click then loads LoadLevel at
		// index 4; after ntrack 9 the same click led to Inter.
		Assert.Equal(4, CarMain.ntrack);
		Play.Click(480, 380);
		Assert.Equal("LoadLevel", Engine.loadedScene);
		Assert.Equal(4, loadLevel.index);
	}
}
