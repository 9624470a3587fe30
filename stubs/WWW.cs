// Plain stand-in for the Unity engine API used by src/: WWW for file:// urls.
using System.IO;

namespace UnityEngine
{
	// Reads the file at once; isDone from the next frame on.
	public class WWW
	{
		readonly string path;
		readonly int frame;

		public WWW(string url)
		{
			path = url.StartsWith("file://") ? url.Substring(7) : url;
			frame = Engine.frame;
			bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
		}

		public bool isDone => Engine.frame > frame;

		public byte[] bytes { get; }

		// Named after the file; nothing is decoded: length = size / 16000 bytes a second.
		public AudioClip GetAudioClip() => new AudioClip(Path.GetFileNameWithoutExtension(path), bytes.Length / 16000f);
	}
}
