// Plain stand-in for the Unity engine API used by src/: renderers, materials, sprites, textures, camera, particles, Screen and Cursor. Nothing is drawn; values are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[NonSerialized] Material m_Material;

		public bool enabled { get; set; } = true;

		public int sortingOrder { get; set; }

		// This renderer's own material, made on first use.
		public Material material => m_Material ??= new Material();

		internal override void Cloned(Component source)
		{
			var m = ((Renderer)source).m_Material;
			if (m != null) m_Material = m.Copy();
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;

		public Sprite sprite { get; set; }
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		internal Material() { }

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

		public Vector2 mainTextureOffset { get; set; }

		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);

		// Unset colours read as white, unset floats as 0.
		public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;

		public void SetColor(string name, Color value) => colors[name] = value;

		public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0;

		public void SetFloat(string name, float value) => floats[name] = value;

		internal Material Copy() => new Material
		{
			name = name, floats = new Dictionary<string, float>(floats), colors = new Dictionary<string, Color>(colors),
			mainTextureOffset = mainTextureOffset, mainTextureScale = mainTextureScale
		};
	}

	public class Sprite : Object
	{
		internal Texture2D texture;

		/// <summary>
		/// The rect, pivot and pixels per unit are ignored here, while Unity keeps them on the
		/// sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture };
	}

	public enum TextureFormat { ARGB32 }

	public class Texture : Object
	{
		public int width { get; internal set; }

		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		// Reads the size from a PNG header; nothing is decoded.
		public bool LoadImage(byte[] data)
		{
			// JPEG data gives false here, while Unity's LoadImage also decodes JPEG.
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class RenderTexture : Texture { }

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
	}

	public static class Graphics
	{
		/// <summary>
		/// Both Blit overloads do nothing here, while Unity draws the source into dest, through the
		/// material when one is given.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }

		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	// Orthographic only.
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;

		// The first active, enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (var c in Engine.components)
					if (c is Camera cam && !cam.destroyed && cam.enabled && cam.gameObject.activeInHierarchy && cam.CompareTag("MainCamera")) return cam;
				return null;
			}
		}

		// world = camera position + (screen - screen size / 2) / (screen height / 2) x orthographicSize
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var p = transform.position;
			float k = orthographicSize / (Screen.height / 2f);
			return new Vector3(p.x + (position.x - Screen.width / 2f) * k, p.y + (position.y - Screen.height / 2f) * k, p.z + position.z);
		}

		internal Vector2 WorldToScreenPoint(Vector3 w)
		{
			var p = transform.position;
			float k = orthographicSize / (Screen.height / 2f);
			return new Vector2((w.x - p.x) / k + Screen.width / 2f, (w.y - p.y) / k + Screen.height / 2f);
		}
	}

	// Plays from the start whenever its object becomes active; a playing system counts one particle.
	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing = true;

		public bool isPlaying => playing;

		public int particleCount => playing ? 1 : 0;

		public float emissionRate { get; set; } = 10;

		public bool enableEmission { get; set; } = true;

		public float playbackSpeed { get; set; } = 1;

		public Color startColor { get; set; } = Color.white;

		/// <summary>
		/// Emit adds nothing here, so particleCount stays 0 or 1, while Unity emits count particles
		/// at once.
		/// </summary>
		public void Emit(int count) { }

		public void Play() => playing = true;

		public void Stop() => Stop(true);

		public void Stop(bool withChildren)
		{
			playing = false;
			if (withChildren)
				foreach (var p in GetComponentsInChildren<ParticleSystem>()) p.playing = false;
		}

		internal override void OnLive() => playing = true;
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;

		public static int height { get; internal set; } = 1080;

		public static bool fullScreen { get; set; } = true;

		// The desktop.
		public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };

		/// <summary>
		/// Width and height change at once here, while in Unity the new resolution shows from the
		/// next frame.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}
}
