// Plain stand-in for the Unity engine API used by src/: Application, SystemLanguage and Debug.
using System;

namespace UnityEngine
{
	public enum SystemLanguage { English, French, German, Russian, Spanish }

	public static class Application
	{
		// EngineHost.DataPath.
		public static string dataPath => EngineHost.DataPath;

		// EngineHost.Language.
		public static SystemLanguage systemLanguage => EngineHost.Language;

		// Sets EngineHost.QuitRequested; the host ends.
		public static void Quit() => EngineHost.QuitRequested = true;
	}

	// Writes to stderr, so the host's stdout stays the screen.
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}
}
