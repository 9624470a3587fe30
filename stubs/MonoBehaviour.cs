// Plain stand-in for the Unity engine API used by src/: MonoBehaviour, coroutines and their yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// Awake, OnEnable, Start, Update, LateUpdate and OnDisable are found by name (private ones and
	// those of base classes too) and called by the engine (Engine.cs).
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		// Runs the routine at once up to its first yield. Stops when the object is destroyed or deactivated.
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal double until;
		internal bool done;
	}

	// Scaled time: does not run out while Time.timeScale is 0.
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime
	{
		internal readonly float seconds;

		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	// Resumes in the next frame.
	public sealed class WaitForFixedUpdate { }
}
