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
}
