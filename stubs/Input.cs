// Plain stand-in for the Unity engine API used by src/: Input, as the host sets it for each frame (EngineHost).
namespace UnityEngine
{
	public enum KeyCode { Return = 13 }

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool fire1Down, fire1Up, cancelDown, returnKey, reset;
		internal static float wheel;
		internal static string typed = "";

		// Screen pixels, (0, 0) at the bottom left.
		public static Vector3 mousePosition => mouse;

		// "Fire1" (left button) or "Cancel" (Esc), only in the frame of the press.
		public static bool GetButtonDown(string buttonName) =>
			!reset && (buttonName == "Fire1" ? fire1Down : buttonName == "Cancel" && cancelDown);

		public static bool GetMouseButtonDown(int button) => !reset && button == 0 && fire1Down;

		public static bool GetMouseButtonUp(int button) => !reset && button == 0 && fire1Up;

		public static bool GetKey(KeyCode key) => !reset && key == KeyCode.Return && returnKey;

		// "Mouse ScrollWheel" only.
		public static float GetAxis(string axisName) => !reset && axisName == "Mouse ScrollWheel" ? wheel : 0;

		// Buttons and axes read as idle for the rest of the frame.
		public static void ResetInputAxes() => reset = true;

		internal static void EndFrame()
		{
			fire1Down = fire1Up = cancelDown = returnKey = reset = false;
			wheel = 0;
			typed = "";
		}
	}
}
