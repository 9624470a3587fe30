// Plain stand-in for the Unity engine API used by src/: WWW for file:// urls.
using System.IO;

namespace UnityEngine
{
	// Looks the file up at once; isDone from the next frame on.
	public class WWW
	{
		readonly string path;
		readonly int frame;
		readonly long size;
		readonly bool found;

		public WWW(string url)
		{
			path = url.StartsWith("file://") ? url.Substring(7) : url;
			frame = Engine.frame;
			found = File.Exists(path);
			size = found ? new FileInfo(path).Length : 0;
		}

		public bool isDone => Engine.frame > frame;

		// Null when the file was found, as a loaded request reports no error.
		public string error => found ? null : "file not found: " + path;

		// Named after the file; nothing is decoded: length = size / 16000 bytes a second.
		public AudioClip GetAudioClip() => new AudioClip(Path.GetFileNameWithoutExtension(path), size / 16000f);
	}
}
