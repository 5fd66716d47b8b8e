/*
 * Drives the car, track and championship choice scenes and checks the static choices they leave in
 * CarMain, MenuScript and SelectChamp, plus the scene each one loads next. Each test starts from a
 * fresh load through Select, which resets prefs and input before its clicks. The arrow clicks land
 * inside the arrow boxes given in the class summary, and the last click lands inside the select
 * button. The track and championship choices open LoadLevel first, and the track's own scene
 * appears only after one more frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The car, track and championship choices, and the level loader. On a 960 × 640 screen the left
/// arrow is at x 40 to 140, the right one at 820 to 920 (y 270 to 370), select at (333, 560).
/// </summary>
public class ChoiceTests
{
	/// <summary>
	/// Runs one frame before any click, then clicks left and right the given number of times and
	/// finally select; each click runs its own frame, so select is acted on last.
	/// </summary>
	private static void Select(string scene, int leftClicks, int rightClicks)
	{
		Play.Load(scene);
		Play.Frames(1);
		for (int i = 0; i < leftClicks; i++)
		{
			Play.Click(60, 300);
		}
		for (int i = 0; i < rightClicks; i++)
		{
			Play.Click(870, 300);
		}
		Play.Click(480, 580);
	}

	[Fact]
	public void CarChoiceCyclesEightCarsAndDrawsDistinctOpponentsAndARandomGrid()
	{
		MenuScript.ncar = 8;
		MenuScript.totalcar = 8;
		MenuScript.championship = false;
		// With eight cars, nine right clicks from car 0 wrap past car 7 back to car 0 and on to
		// car 1.
		Select("select_cars", 0, 9);
		Assert.Equal(1, CarMain.driver_car);
		// The seven opponents are every other car, each once, and the grid positions are a
		// permutation of the eight slots.
		Assert.Equal(new[] { 0, 2, 3, 4, 5, 6, 7 }, CarMain.computer_cars.OrderBy(c => c));
		Assert.Equal(Enumerable.Range(0, 8), CarMain.computer_pos.OrderBy(c => c));
		// With championship off, the next step is the track choice.
		Assert.Equal("select_tracks", Engine.loadedScene);
	}

	[Fact]
	public void CarChoiceOpponentsAreNeverThePlayersCarAndWrapLeftToTheLastCar()
	{
		MenuScript.ncar = 4;
		MenuScript.totalcar = 8;
		MenuScript.championship = true;
		// Repeating the choice twenty times checks these rules over many opponent draws.
		for (int run = 0; run < 20; run++)
		{
			// One left click from car 0 wraps to the last of all totalcar cars, 7, even though
			// only ncar cars race.
			Select("select_cars", 1, 0);
			Assert.Equal(7, CarMain.driver_car);
			Assert.Equal(3, CarMain.computer_cars.Distinct().Count());
			// Three opponents for a four-car race, all distinct and from 0 to 6, so never the
			// player's car 7.
			Assert.All(CarMain.computer_cars, c => Assert.InRange(c, 0, 6));
			Assert.Equal(Enumerable.Range(0, 4), CarMain.computer_pos.OrderBy(c => c));
		}
		// With championship on, the next scene is the championship choice, and the track number is
		// reset to 0.
		Assert.Equal("select_champs", Engine.loadedScene);
		Assert.Equal(0, CarMain.ntrack);
	}

	[Fact]
	public void TrackChoiceLoadsTheTrackThroughTheLoader()
	{
		// Two right clicks from track 0 pick track 2; the loader then opens sc3 a frame later.
		Select("select_tracks", 0, 2);
		Assert.Equal(2, CarMain.ntrack);
		Assert.Equal("LoadLevel", Engine.loadedScene);
		Play.Frames(1);
		Assert.Equal("sc3", Engine.loadedScene);
	}

	[Fact]
	public void TrackAndChampionshipChoicesWrapAtBothEnds()
	{
		// A left click from track 0 wraps to 9, and left then right returns to 0; the championship
		// choice wraps the same way over its three entries.
		Select("select_tracks", 1, 0);
		Assert.Equal(9, CarMain.ntrack);
		Select("select_tracks", 1, 1);
		Assert.Equal(0, CarMain.ntrack);
		Select("select_champs", 1, 0);
		Assert.Equal(2, SelectChamp.typetrack);
		Select("select_champs", 1, 1);
		Assert.Equal(0, SelectChamp.typetrack);
	}

	[Theory]
	[InlineData(0, 0, 5)]
	[InlineData(1, 5, 10)]
	[InlineData(2, 0, 10)]
	public void ChampionshipChoiceSetsTheTrackRangeAndRecordKey(int choice, int start, int end)
	{
		// The first track of the chosen range becomes CarMain.ntrack, so the loader opens sc2 for
		// track 0 and sc5 for track 5.
		Select("select_champs", 0, choice);
		Assert.Equal(start, SelectChamp.starttrack);
		Assert.Equal(end, SelectChamp.endtrack);
		Assert.Equal(choice, SelectChamp.typetrack);
		Assert.Equal(start, CarMain.ntrack);
		Play.Frames(1);
		Assert.Equal(start == 0 ? "sc2" : "sc5", Engine.loadedScene);
	}

	[Fact]
	public void LevelLoaderPicksTheTracksScene()
	{
		CarMain.ntrack = 4;
		loadLevel.index = 4;
		Play.Load("LoadLevel");
		Play.Frames(1);
		Assert.Equal("sc9", Engine.loadedScene);
	}
}
