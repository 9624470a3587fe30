// Plain stand-in for the Unity engine: EngineHost is the API the start program (host/) uses to play the engine's part. It is not part of Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// How a host drives the stand-in:
	//   RegisterScene each scene name -> Start(firstScene, gameAssembly) -> for each frame: set input, Frame(step).
	// A builder creates GameObjects in code (new GameObject, AddComponent, fields, parents, SetActive);
	// Awake/OnEnable come after the builder returns, Start before the first Update.
	public static class EngineHost
	{
		// Application.dataPath (Unity's data folder; the scripts read "<dataPath>/../...").
		public static string DataPath = AppContext.BaseDirectory + "Data";

		// Application.systemLanguage.
		public static SystemLanguage Language = SystemLanguage.English;

		// Set by Application.Quit; the host should end.
		public static bool QuitRequested;

		// The last scene name passed to LoadScene/LoadSceneAsync, built or not.
		public static string RequestedScene { get; internal set; }

		// The builder for a scene name: it creates that scene's objects.
		public static void RegisterScene(string name, Action build) => Engine.builders[name] = build;

		// Builds the first scene, runs Awake/OnEnable, then the game assembly's
		// [RuntimeInitializeOnLoadMethod] methods (private too). Start comes with the first Frame.
		public static void Start(string firstScene, Assembly game)
		{
			RequestedScene = firstScene;
			Engine.LoadNow(firstScene);
			foreach (var t in game.GetTypes())
				foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
					{
						try { m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null); }
						catch (Exception e) { Engine.LogException(e); }
					}
			Engine.Compact();
		}

		// One frame of step seconds: Start for new components, Update, coroutines, animations and
		// sound, LateUpdate, then destroys and scene loads; then the per-frame input is cleared.
		// Exceptions in scripts are written to stderr and the frame goes on.
		public static void Frame(float step) => Engine.Frame(step);

		// ---- input for the next frame ----

		// Mouse position in screen pixels (Screen.width x Screen.height, (0, 0) at the bottom left).
		public static void SetMouse(Vector2 screenPos) => Input.mouse = new Vector3(screenPos.x, screenPos.y, 0);

		// Left button down: GetButtonDown("Fire1") and GetMouseButtonDown(0) next frame.
		public static void PressFire1() => Input.fire1Down = true;

		// Left button up: GetMouseButtonUp(0) next frame.
		public static void ReleaseFire1() => Input.fire1Up = true;

		// Esc: GetButtonDown("Cancel") next frame.
		public static void PressCancel() => Input.cancelDown = true;

		// GetKey(KeyCode.Return) next frame.
		public static void PressReturn() => Input.returnKey = true;

		// Input.GetAxis("Mouse ScrollWheel") next frame.
		public static void Wheel(float delta) => Input.wheel += delta;

		// Characters for a focused InputField next frame ('\b' deletes).
		public static void Type(string text) => Input.typed += text;

		// Screen point over go: the centre of its BoxCollider2D, else its position (through Camera.main).
		public static Vector2 ScreenPoint(GameObject go)
		{
			var t = go.transform;
			Vector3 w = t.position;
			var box = go.GetComponent<BoxCollider2D>();
			if (box != null)
			{
				var s = t.lossyScale;
				w = new Vector3(w.x + box.offset.x * s.x, w.y + box.offset.y * s.y, w.z);
			}
			var cam = Camera.main;
			return cam != null ? cam.WorldToScreenPoint(w) : (Vector2)w;
		}

		// ---- animation ----

		// A placeholder clip for Animation.Play / Animator.Play: its length in seconds and its events
		// (a method called on the MonoBehaviours of the animated object when the time is passed).
		public static void AddClip(string name, float length, params (float time, string method)[] events)
		{
			var e = ((float, string)[])events.Clone();
			Array.Sort(e, (a, b) => a.Item1.CompareTo(b.Item1));
			Clip.table[name] = new Clip { length = length, events = e };
		}

		// Lets an Animator run in unscaled time (it keeps running while Time.timeScale is 0).
		public static void Unscaled(Animator animator) => animator.unscaled = true;

		// A placeholder sound asset: a name and a length; nothing is heard.
		public static AudioClip Sound(string name, float length) => new AudioClip(name, length);

		// ---- state ----

		// All live GameObjects, the DontDestroyOnLoad ones too, in creation order.
		public static IEnumerable<GameObject> SceneObjects()
		{
			var list = new List<GameObject>();
			foreach (var go in Engine.objects)
				if (!go.destroyed) list.Add(go);
			return list;
		}

		// Seeds UnityEngine.Random (it starts seeded with 0).
		public static void Seed(int seed) => Random.rng = new System.Random(seed);

		// Forgets all engine state so a test can start again in the same process: objects (they
		// then compare equal to null), scenes and builders, time, input, clips, the PlayerPrefs
		// cache, screen and cursor, and the settings above. Static fields of the game are untouched.
		public static void Reset()
		{
			Engine.Reset();
			Time.timeScale = 1;
			Time.deltaTime = Time.unscaledDeltaTime = 0;
			Input.mouse = default;
			Input.EndFrame();
			Clip.table.Clear();
			PlayerPrefs.Forget();
			TMPro.TMPro_EventManager.TEXT_CHANGED_EVENT.Clear();
			Screen.SetResolution(1920, 1080, true);
			Cursor.visible = true;
			Random.rng = new System.Random(0);
			DataPath = AppContext.BaseDirectory + "Data";
			Language = SystemLanguage.English;
			QuitRequested = false;
			RequestedScene = null;
		}
	}
}
