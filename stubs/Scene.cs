// Plain stand-in for the Unity engine API used by src/: scenes, which the host builds in code (EngineHost.RegisterScene).
using System;

namespace UnityEngine
{
	public class AsyncOperation
	{
		public float progress { get; internal set; }

		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };

		// Replaces the scene at the end of the frame.
		public static void LoadScene(string sceneName)
		{
			EngineHost.RequestedScene = sceneName;
			Engine.pendingScene = sceneName;
		}

		// progress rises over three frames, then the scene is replaced and isDone is set.
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			EngineHost.RequestedScene = sceneName;
			var op = new AsyncOperation();
			if (!Engine.builders.ContainsKey(sceneName))
			{
				Console.Error.WriteLine("scene not built: " + sceneName);
				op.progress = 1;
				op.isDone = true;
				return op;
			}
			Engine.asyncOp = op;
			Engine.asyncScene = sceneName;
			Engine.asyncFrames = 3;
			return op;
		}
	}
}
