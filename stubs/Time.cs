// Plain stand-in for the Unity engine API used by src/: Time (the host steps frames of a fixed length).
namespace UnityEngine
{
	public static class Time
	{
		// The host's step x timeScale, fixed for the whole frame.
		public static float deltaTime { get; internal set; }

		// The host's step.
		public static float unscaledDeltaTime { get; internal set; }

		// Takes effect from the next frame.
		public static float timeScale { get; set; } = 1;
	}
}
