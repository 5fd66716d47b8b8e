// Stand-in for the engine (UnityEngine): PlayerPrefs, kept in a plain text file (one
// "key<TAB>value" a line) so that records outlive a run.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		private static string file;

		/// <summary>Reads the prefs from this file, where later changes are written too.</summary>
		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					string[] parts = line.Split('\t');
					values[parts[0]] = parts[1];
				}
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return values.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string value;
			return values.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		private static void Set(string key, string value)
		{
			values[key] = value;
			if (file != null)
			{
				File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + kv.Value));
			}
		}
	}
}
