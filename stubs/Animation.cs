// Plain stand-in for the Unity engine API used by src/: legacy Animation and Animator, playing placeholder clips from the host's table (EngineHost.AddClip).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// A clip: a length and animation events (a method name at a time).
	internal sealed class Clip
	{
		internal static readonly Dictionary<string, Clip> table = new Dictionary<string, Clip>();
		internal float length;
		internal (float time, string method)[] events = new (float, string)[0];
	}

	// The clip a component plays. Each event whose time is passed calls that method on every
	// MonoBehaviour of the GameObject that has it.
	internal sealed class ClipPlayer
	{
		Clip clip;
		float t;
		int next, version;

		internal void Play(string name)
		{
			clip = Clip.table.TryGetValue(name, out var c) ? c : new Clip();
			t = 0;
			next = 0;
			version++;
		}

		internal void Stop()
		{
			clip = null;
			version++;
		}

		internal void Advance(Component owner, float dt)
		{
			if (clip == null) return;
			t += dt;
			int v = version;
			var go = owner.gameObject;
			while (v == version && next < clip.events.Length && (clip.events[next].time <= t || t >= clip.length))
			{
				string method = clip.events[next++].method;
				bool found = false;
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed) found |= Engine.Send(mb, method);
				if (!found) Console.Error.WriteLine("animation event " + method + " has no receiver on " + go.name);
				if (owner.destroyed || !go.activeInHierarchy) return;
			}
			if (v == version && t >= clip.length && next >= clip.events.Length) clip = null;
		}
	}

	// Advances by Time.deltaTime.
	public class Animation : Behaviour
	{
		[NonSerialized] ClipPlayer player;

		ClipPlayer P => player ??= new ClipPlayer();

		// Host-facing: the clip played each time the object becomes active (Unity's "Play Automatically").
		public string defaultClip;

		internal override void OnLive() { if (defaultClip != null) Play(defaultClip); }

		public bool Play(string animation)
		{
			P.Play(animation);
			return true;
		}

		public void CrossFade(string animation) => P.Play(animation);

		public void CrossFade(string animation, float fadeLength) => P.Play(animation);

		public void Stop() => P.Stop();

		internal override void Advance() => P.Advance(this, Time.deltaTime);
	}

	// Advances by Time.deltaTime x speed, or unscaled time if the host marked it (EngineHost.Unscaled).
	public class Animator : Behaviour
	{
		[NonSerialized] ClipPlayer player;
		internal bool unscaled;

		ClipPlayer P => player ??= new ClipPlayer();

		// Host-facing: the default state, entered each time the object becomes active.
		public string defaultClip;

		internal override void OnLive() { if (defaultClip != null) Play(defaultClip); }

		public float speed { get; set; } = 1;

		public void Play(string stateName) => P.Play(stateName);

		public void StopPlayback() => P.Stop();

		public void Update(float deltaTime) => P.Advance(this, deltaTime * speed);

		internal override void Advance() => P.Advance(this, (unscaled ? Time.unscaledDeltaTime : Time.deltaTime) * speed);
	}
}
