// Plain stand-in for the Unity engine API used by src/: sound devices. Nothing is heard; values and play state are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; }
	}

	// Plays in unscaled time (x pitch); a clip that is not looped stops at its end.
	public class AudioSource : Behaviour
	{
		[NonSerialized] bool playing, paused;
		[NonSerialized] float m_Time;

		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		public float volume { get; set; } = 1;

		public float pitch { get; set; } = 1;

		public bool isPlaying => playing && !paused;

		public float time => m_Time;

		public void Play()
		{
			playing = clip != null;
			paused = false;
			m_Time = 0;
		}

		public void Stop()
		{
			playing = paused = false;
			m_Time = 0;
		}

		public void Pause() => paused = playing;

		public void UnPause() => paused = false;

		internal override void Advance()
		{
			if (!isPlaying) return;
			m_Time += Time.unscaledDeltaTime * pitch;
			if (m_Time < clip.length) return;
			if (loop && clip.length > 0) m_Time %= clip.length;
			else Stop();
		}
	}

	public class AudioLowPassFilter : Behaviour { }
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
	}
}
