// The start: does the engine player's part. It builds the intro scene, then reads commands, one a
// line, from standard input, and after each prints a changed scene's name, Debug.Log lines and
// what the last GUI pass drew.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Any argument equal to "mobile" turns on the intro's touch controls through
		// Scenes.mobile.
		Scenes.mobile = Array.IndexOf(args, "mobile") >= 0;
		PlayerPrefs.UseFile("playerprefs.txt");
		// The build delegate must be set before the first Load, which calls it.
		Engine.buildScene = Scenes.Build;
		Engine.Load("intro");
		Console.WriteLine("scene: intro");
		Console.WriteLine("commands: frames N | click X Y | touch X Y | touch | axis NAME V | move NAME X Y Z | move NAME OTHER | quit");
		string line;
		// Reading stops at the end of input, on the quit command, or once Application.Quit has set
		// Engine.quit during a frame.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// The scene before the command is kept so that a load during the command can be
			// reported.
			string scene = Engine.loadedScene;
			try
			{
				if (!Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)))
				{
					break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
			{
				// A malformed command is echoed after "? ", and no scene change, log or GUI is
				// printed for it.
				Console.WriteLine("? " + line);
				continue;
			}
			if (Engine.loadedScene != scene)
			{
				Console.WriteLine("scene: " + Engine.loadedScene);
			}
			Print();
		}
		if (Engine.quit)
		{
			Console.WriteLine("quit");
		}
		return 0;
	}

	private static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static bool Run(string[] words)
	{
		if (words.Length == 0)
		{
			return true;
		}
		switch (words[0])
		{
		case "frames":
			for (int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--)
			{
				Engine.Frame();
			}
			break;
		case "click":
			// The click waits for the GUI pass of the one frame run here.
			Engine.click = new Vector2(Number(words[1]), Number(words[2]));
			Engine.Frame();
			break;
		case "touch":
			// With no coordinates, "touch" runs a frame with no finger down; with them, one
			// stationary finger stays down for later frames too, until the next touch command.
			Engine.touches.Clear();
			if (words.Length > 2)
			{
				Engine.touches.Add(new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = TouchPhase.Stationary });
			}
			Engine.Frame();
			break;
		case "axis":
			// The axis keeps this value until set again; no frame runs, so Print shows the
			// previous pass's drawing again.
			Engine.axes[words[1]] = Number(words[2]);
			break;
		case "move":
			Transform moved = GameObject.Find(words[1]).transform;
			// Five words give coordinates; three move the object onto another object's position.
			moved.position = words.Length > 4 ? new Vector3(Number(words[2]), Number(words[3]), Number(words[4])) : GameObject.Find(words[2]).transform.position;
			Console.WriteLine(words[1] + " at " + moved.position);
			break;
		case "quit":
			return false;
		default:
			throw new FormatException();
		}
		return true;
	}

	private static void Print()
	{
		string last = null;
		int repeats = 0;
		// Runs of the same message collapse: A, A, A, B prints A, a line saying 2 more times, then
		// B.
		foreach (string message in Engine.log)
		{
			if (message == last)
			{
				repeats++;
				continue;
			}
			Repeats(repeats);
			Console.WriteLine("log: " + message);
			last = message;
			repeats = 0;
		}
		Repeats(repeats);
		// The log is emptied once shown, while drawn is left for Frame to clear, so every command
		// prints the last GUI pass.
		Engine.log.Clear();
		foreach (GuiDraw draw in Engine.drawn)
		{
			Console.WriteLine("  " + draw);
		}
	}

	private static void Repeats(int repeats)
	{
		if (repeats > 0)
		{
			Console.WriteLine("log: (the line above " + repeats + " more times)");
		}
	}
}
