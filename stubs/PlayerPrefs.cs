// Plain stand-in for the Unity engine API used by src/: PlayerPrefs, kept in <ApplicationData>/unity-standin/playerprefs.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	// One key a line: key, tab, i|f|s, tab, value (\\, \t and \n escaped). Written on every Set.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;

		/// <summary>
		/// Unity keeps PlayerPrefs in a per-platform store, such as the Windows registry, keyed by
		/// company and product. This stub keeps them in one text file in the user's application
		/// data folder, whatever program uses it.
		/// </summary>
		static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity-standin", "playerprefs.txt");

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return data;
				foreach (var line in File.ReadAllLines(FilePath))
				{
					var p = line.Split('\t');
					if (p.Length != 3) continue;
					string k = Unescape(p[0]), v = Unescape(p[2]);
					if (p[1] == "i") data[k] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (p[1] == "f") data[k] = float.Parse(v, CultureInfo.InvariantCulture);
					else data[k] = v;
				}
				return data;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");

		static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");

		static void Set(string key, object value)
		{
			Data[key] = value;
			var lines = new List<string>();
			foreach (var kv in data)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				lines.Add(Escape(kv.Key) + "\t" + t + "\t" + Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, lines);
		}

		internal static void Forget() => data = null;

		public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

		public static float GetFloat(string key, float defaultValue) => Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;

		public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value);

		public static void SetFloat(string key, float value) => Set(key, value);

		public static void SetString(string key, string value) => Set(key, value ?? "");
	}
}
