/*
 * Runs the intro and each main menu page by clicking points on a 960 × 640 screen, then checks the
 * drawn labels, MenuScript's static settings, the saved prefs and the loaded scene. Menu loads a
 * fresh main menu and clicks one of its buttons. Row y 486 opens preferences at x 500 or
 * instructions at x 800. Row y 580 opens quit, the hall of fame or credits. Tests that change the
 * UI culture or the screen width restore them in a finally block, because both outlive the test.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The intro and the main menu on a 960 × 640 screen: buttons are 294 × 76, in rows from y 382.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// One frame runs before the click, which then acts in the frame after.
	/// </summary>
	private static void Menu(int x, int y)
	{
		Play.Load("Menu");
		Play.Frames(1);
		Play.Click(x, y);
	}

	[Fact]
	public void IntroShowsTheLogoThenTheMenuAfterFourSeconds()
	{
		Play.Load("intro");
		Play.Frames(1);
		Assert.True(Play.Drawn("zelogo"));
		// The intro has not moved on after 231 frames and has after 251, which brackets the
		// four-second switch to the menu.
		Play.Frames(230);
		Assert.Equal("intro", Engine.loadedScene);
		Play.Frames(20);
		Assert.Equal("Menu", Engine.loadedScene);
	}

	[Fact]
	public void MainMenuTextsFollowTheSystemLanguageWithEnglishOtherwise()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			// A French UI culture gives French labels; a Japanese one, which the menu does not
			// translate, gives the English labels checked below.
			CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
			Play.Load("Menu");
			Play.Frames(1);
			Assert.True(Play.Drawn("tour simple"));
			Assert.True(Play.Drawn("tableau d'honneur"));
			CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
			Play.Load("Menu");
			Play.Frames(1);
			foreach (string text in new[] { "play single lap", "play championships", "preferences", "instructions", "hall of fame", "credits", "quit" })
			{
				Assert.True(Play.Drawn(text), text);
			}
		}
		finally
		{
			// The culture is process-wide, so it is put back even when an assertion fails.
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void PreferencesSetCarsLapsMusicAndSoundFx()
	{
		// 400 + 86 hits the preferences button; on fresh prefs the car count shows 4.
		Menu(500, 400 + 86);
		Assert.True(Play.Drawn("number of cars in race: 4"));
		// Sliders from x 280 to 680: cars 2 to 8 at y 130, laps 1 to 10 at y 240.
		Play.Click(679, 140);
		Play.Click(281, 250);
		// The label is checked in a later frame, after the slider clicks set the values.
		Play.Frames(1);
		Assert.Equal(8, MenuScript.ncar);
		Assert.Equal(1, MenuScript.nlap);
		Assert.True(Play.Drawn("number of cars in race: 8"));
		AudioSource music = Play.Find<AudioSource>("Menu");
		Assert.True(music.isPlaying);
		// The music toggle at y 300 stops the menu music at once and saves zik as 0; the GetInt
		// default differs from the expected value, so the check fails if nothing was saved.
		Play.Click(480, 300);
		Assert.False(MenuScript.zik);
		Assert.False(music.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("zik", 1));
		Play.Frames(1);
		Assert.True(Play.Drawn("music off"));
		Play.Click(480, 300);
		Assert.True(music.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("zik", 0));
		// The sound effects toggle at y 400 works the same way on soundfx.
		Play.Click(480, 400);
		Assert.False(MenuScript.soundfx);
		Assert.Equal(0, PlayerPrefs.GetInt("soundfx", 1));
		Play.Click(480, 400);
		Assert.True(MenuScript.soundfx);
		// The button at y 500 returns to the main menu.
		Play.Click(480, 500);
		Play.Frames(1);
		Assert.True(Play.Drawn("play single lap"));
	}

	[Fact]
	public void InstructionsLightTheArrowAndBrakeWhileTouched()
	{
		Menu(800, 486);
		Assert.True(Play.Drawn("Your car accelerate automatically."));
		Assert.True(Play.Drawn("leftarrow"));
		// One held touch on the left arrow zone and one at 200, 50 on the brake zone light only
		// those two icons, and clearing the touches turns them off on the next frame.
		Engine.touches.Add(new Touch { position = new Vector2(40, 320), phase = TouchPhase.Stationary });
		Engine.touches.Add(new Touch { position = new Vector2(200, 50), phase = TouchPhase.Stationary });
		Play.Frames(1);
		Assert.True(Play.Drawn("leftarrowhoover"));
		Assert.True(Play.Drawn("brakereversehoover"));
		Assert.False(Play.Drawn("rightarrowhoover"));
		Engine.touches.Clear();
		Play.Frames(1);
		Assert.False(Play.Drawn("leftarrowhoover"));
	}

	[Fact]
	public void HallOfFameShowsSavedRecordsAsMinutesSecondsHundredthsAfterARestart()
	{
		// Reset deletes the prefs file; the records set next are then read back by UseFile, as
		// after a restart.
		Play.Reset();
		PlayerPrefs.SetInt("ranks0", 2);
		PlayerPrefs.SetFloat("times0", 83.47f);
		PlayerPrefs.SetInt("ranks11", 1);
		PlayerPrefs.SetFloat("times11", 605.5f);
		// A restart reads the prefs back from their file.
		PlayerPrefs.UseFile(Play.PrefsFile);
		// Engine.Load is used instead of Play.Load because Play.Load would reset and delete the
		// records just saved.
		Engine.Load("Menu");
		Play.Frames(1);
		Play.Click(500, 580);
		// Times show as minutes, seconds and hundredths: 83.47 s gives 01:23:47 and 605.5 s gives
		// 10:05:50.
		Assert.True(Play.Drawn("01:23:47"));
		Assert.True(Play.Drawn("10:05:50"));
		Assert.True(Play.Drawn("night championship"));
		// Only the two records show a rank and a time.
		Assert.Equal(2, Engine.drawn.Count(d => d.kind == "label" && d.text.Length == 8 && d.text[2] == ':'));
		// "2" is the second track's number, then its rank.
		Assert.Equal(2, Engine.drawn.Count(d => d.text == "2"));
		// The button at 480, 480 goes back to the main menu.
		Play.Click(480, 480);
		Play.Frames(1);
		Assert.True(Play.Drawn("play single lap"));
	}

	[Fact]
	public void CreditsNameTheAuthorsAndGoBack()
	{
		// 800, 580 opens the credits, and 480, 520 closes them.
		Menu(800, 580);
		Assert.True(Play.Drawn("Design and Code"));
		Assert.True(Play.Drawn("Musics"));
		Play.Click(480, 520);
		Play.Frames(1);
		Assert.True(Play.Drawn("play single lap"));
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		// 100, 580 is quit, which sets Engine.quit.
		Menu(100, 580);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void StartSavesCarsAndLapsStopsTheMusicAndLoadsTheCarChoice()
	{
		Menu(500, 486);
		// On the preferences page, x 346 lies 66 of the slider's 400 pixels along and gives 3
		// cars; laps are not touched and are saved as 4.
		Play.Click(346, 140);
		Play.Click(480, 500);
		AudioSource music = Play.Find<AudioSource>("Menu");
		// 800, 400 on the first menu row starts the championships. It sets championship, stops the
		// music, draws loading and saves ncar and nlap, and the car choice opens a frame later.
		Play.Click(800, 400);
		Assert.True(MenuScript.championship);
		Assert.False(music.isPlaying);
		Assert.True(Play.Drawn("loading"));
		Assert.Equal(3, PlayerPrefs.GetInt("ncar", 0));
		Assert.Equal(4, PlayerPrefs.GetInt("nlap", 0));
		Play.Frames(1);
		Assert.Equal("select_cars", Engine.loadedScene);
		// Wider than 1600 pixels, with a font for each of the three sizes.
		Engine.width = 1920;
		try
		{
			Play.Load("Menu");
			MenuScript menu = Play.Find<MenuScript>("Menu");
			// Only three fonts are kept, and on the 1920-wide layout the championships button then
			// sits at 1100, 300.
			menu.font0 = menu.font0.Take(3).ToArray();
			Play.Frames(1);
			Play.Click(1100, 300);
			Play.Frames(1);
			Assert.Equal("select_cars", Engine.loadedScene);
		}
		finally
		{
			// The width is static, so it is restored for the tests that follow.
			Engine.width = 960;
		}
	}
}
