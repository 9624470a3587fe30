// Plain stand-in for the Unity engine API used by src/: Resources.Load of text files copied beside the program.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	public static class Resources
	{
		// <program folder>/Resources/<path>.<any extension> as a TextAsset; null if there is none.
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			var found = Directory.GetFiles(dir, file + ".*");
			if (found.Length == 0) return null;
			Array.Sort(found, StringComparer.Ordinal);
			return new TextAsset(File.ReadAllText(found[0])) { name = file };
		}
	}
}
