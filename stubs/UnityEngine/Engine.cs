// Stand-in for the engine (UnityEngine): the player loop that sends the scripts their messages,
// loads scenes and keeps the held input, clock, screen and GUI record. Plain: no renderer, no
// physics solver. The host (host/) builds the scenes and drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct GuiDraw
	{
		public string kind;
		public string text;
		public Rect rect;

		public override string ToString()
		{
			return kind + " \"" + text + "\" " + rect;
		}
	}

	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		public static readonly List<GameObject> scene = new List<GameObject>();
		public static readonly List<GuiDraw> drawn = new List<GuiDraw>();
		public static readonly List<string> log = new List<string>();
		public static readonly List<Exception> errors = new List<Exception>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly List<Touch> touches = new List<Touch>();

		/// <summary>Builds the named scene's objects; the host sets it.</summary>
		public static Action<string> buildScene;

		public static string loadedScene;
		public static string pendingScene;
		public static int frameCount;
		public static bool quit;
		public static int width = 960;
		public static int height = 640;
		public static Quaternion attitude = Quaternion.identity;

		/// <summary>A click at a GUI point (top-left origin), seen by the next GUI pass.</summary>
		public static Vector2? click;

		private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		/// <summary>Ends the scene and builds the named one; its objects get Awake and OnEnable.</summary>
		public static void Load(string name)
		{
			foreach (GameObject go in scene)
			{
				go.destroyed = true;
			}
			scene.Clear();
			pendingScene = null;
			loadedScene = name;
			buildScene(name);
		}

		/// <summary>Puts an object and its children into the scene, as loading a scene does.</summary>
		public static void Join(GameObject root)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(root.transform, tree);
			foreach (GameObject go in tree)
			{
				go.inScene = true;
				scene.Add(go);
			}
			foreach (GameObject go in tree)
			{
				foreach (Component c in go.components.ToArray())
				{
					Awaken(c);
				}
			}
		}

		private static void Collect(Transform t, List<GameObject> tree)
		{
			tree.Add(t.gameObject);
			foreach (Transform child in t.children)
			{
				Collect(child, tree);
			}
		}

		internal static void Awaken(Component c)
		{
			Send(c, "Awake");
			if (c is Behaviour && ((Behaviour)c).enabled)
			{
				Send(c, "OnEnable");
			}
		}

		/// <summary>
		/// One frame: Start for behaviours not yet started, then FixedUpdate, Update, LateUpdate and
		/// OnGUI, and a scene that LoadLevel asked for.
		/// </summary>
		public static void Frame()
		{
			bool startedOne = true;
			while (startedOne)
			{
				startedOne = false;
				foreach (MonoBehaviour b in Behaviours())
				{
					if (!b.started)
					{
						b.started = true;
						startedOne = true;
						Send(b, "Start");
					}
				}
			}
			foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" })
			{
				foreach (MonoBehaviour b in Behaviours())
				{
					if (b.started && b.enabled && b)
					{
						Send(b, message);
					}
				}
			}
			drawn.Clear();
			GUI.BeginPass();
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && b.enabled && b)
				{
					Send(b, "OnGUI");
				}
			}
			click = null;
			frameCount++;
			if (pendingScene != null)
			{
				Load(pendingScene);
			}
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return scene.SelectMany(go => go.components).OfType<MonoBehaviour>().Where(b => b.enabled && b).ToList();
		}

		private static void Send(Component c, string message)
		{
			Type type = c.GetType();
			string key = type.FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				// As the engine does, the error is reported and the frame goes on.
				errors.Add(e.InnerException);
				Console.Error.WriteLine(type.Name + "." + message + ": " + e.InnerException);
			}
		}
	}

	public static class Time
	{
		public static float time { get { return Engine.frameCount * Engine.FrameTime; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float realtimeSinceStartup { get { return time; } }
	}

	public static class Screen
	{
		public static int width { get { return Engine.width; } }
		public static int height { get { return Engine.height; } }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		/// <summary>Screen point, y from the bottom.</summary>
		public Vector2 position;
		public TouchPhase phase;
	}

	public class Gyroscope
	{
		public bool enabled;

		public Quaternion attitude
		{
			get { return Engine.attitude; }
		}
	}

	public static class Input
	{
		private static readonly Gyroscope theGyro = new Gyroscope();

		public static float GetAxis(string axisName)
		{
			float value;
			return Engine.axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static Touch[] touches
		{
			get { return Engine.touches.ToArray(); }
		}

		public static Gyroscope gyro
		{
			get { return theGyro; }
		}
	}

	public enum SystemLanguage
	{
		English,
		French,
		Spanish,
		German,
		Portuguese,
		Italian,
		Unknown
	}

	public static class Application
	{
		public static int targetFrameRate;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
				case "en": return SystemLanguage.English;
				case "fr": return SystemLanguage.French;
				case "es": return SystemLanguage.Spanish;
				case "de": return SystemLanguage.German;
				case "pt": return SystemLanguage.Portuguese;
				case "it": return SystemLanguage.Italian;
				default: return SystemLanguage.Unknown;
				}
			}
		}
	}

	public static class SystemInfo
	{
		/// <summary>This machine's memory in MB.</summary>
		public static int systemMemorySize
		{
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}

		public static string operatingSystem
		{
			get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.log.Add(message == null ? "Null" : message.ToString());
		}
	}
}
