// Plain stand-in for the TextMeshPro API used by src/: text components that keep their values and lay characters out in fixed-size quads.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions { TopLeft = 1, Top, TopRight, MidlineLeft, Center, MidlineRight, BottomLeft, Bottom, BottomRight }

	public struct TMP_CharacterInfo
	{
		public Vector3 bottomLeft, topRight;
		public bool isVisible;
		public int materialReferenceIndex, vertexIndex;
	}

	public struct TMP_LineInfo
	{
		public int firstCharacterIndex, lastCharacterIndex;
	}

	public struct TMP_MeshInfo
	{
		public Mesh mesh;
		public Vector3[] vertices;
	}

	public class TMP_TextInfo
	{
		public int characterCount, lineCount;
		public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
		public TMP_LineInfo[] lineInfo = new TMP_LineInfo[0];
		public TMP_MeshInfo[] meshInfo = { new TMP_MeshInfo { mesh = new Mesh(), vertices = new Vector3[0] } };
	}

	public class FastAction<A>
	{
		readonly List<System.Action<A>> calls = new List<System.Action<A>>();

		public void Add(System.Action<A> rhs) => calls.Add(rhs);

		public void Remove(System.Action<A> rhs) => calls.Remove(rhs);

		public void Call(A a)
		{
			foreach (var c in calls.ToArray()) c(a);
		}

		internal void Clear() => calls.Clear();
	}

	public static class TMPro_EventManager
	{
		// Raised with the text object whenever a text is set.
		public static readonly FastAction<Object> TEXT_CHANGED_EVENT = new FastAction<Object>();
	}

	// Layout: each character is a quad fontSize x 0.025 wide and fontSize x 0.05 high, in local
	// units from (0, 0) rightwards; lines split on '\n' go downwards. Whitespace is invisible.
	public class TMP_Text : Graphic
	{
		string m_Text = "";
		[System.NonSerialized] TMP_TextInfo info;
		[System.NonSerialized] Bounds m_Bounds;

		public string text
		{
			get => m_Text;
			set
			{
				m_Text = value ?? "";
				Layout();
				TMPro_EventManager.TEXT_CHANGED_EVENT.Call(this);
			}
		}

		public float fontSize { get; set; } = 36;
		public float lineSpacing { get; set; }
		public float characterSpacing { get; set; }
		public bool enableWordWrapping { get; set; } = true;
		public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;

		public float alpha
		{
			get => color.a;
			set => color = new Color(color.r, color.g, color.b, value);
		}

		public TMP_TextInfo textInfo
		{
			get
			{
				if (info == null) Layout();
				return info;
			}
		}

		// Of the visible characters, in local units.
		public Bounds bounds
		{
			get
			{
				if (info == null) Layout();
				return m_Bounds;
			}
		}

		public void ForceMeshUpdate() => Layout();

		/// <summary>
		/// UpdateGeometry only stores the mesh in meshInfo here, while TextMeshPro passes it to the
		/// renderer.
		/// </summary>
		public void UpdateGeometry(Mesh mesh, int index) => textInfo.meshInfo[index].mesh = mesh;

		void Layout()
		{
			info ??= new TMP_TextInfo();
			// Layout reads only fontSize. Alignment, word wrapping and line or character spacing
			// are kept but change nothing here, unlike TextMeshPro.
			float w = fontSize * 0.025f, h = fontSize * 0.05f, x = 0, y = 0;
			int n = m_Text.Length, first = 0;
			var chars = new TMP_CharacterInfo[n];
			var lines = new List<TMP_LineInfo>();
			var verts = new List<Vector3>();
			Vector3 min = default, max = default;
			// Rich-text tags such as <b> are laid out as characters here, while TextMeshPro parses
			// them by default and gives them no characters.
			for (int i = 0; i < n; i++)
			{
				char ch = m_Text[i];
				var ci = new TMP_CharacterInfo { bottomLeft = new Vector3(x, y - h, 0), topRight = new Vector3(x + w, y, 0) };
				ci.isVisible = !char.IsWhiteSpace(ch);
				if (ci.isVisible)
				{
					if (verts.Count == 0) { min = ci.bottomLeft; max = ci.topRight; }
					min = new Vector3(System.Math.Min(min.x, x), System.Math.Min(min.y, y - h), 0);
					max = new Vector3(System.Math.Max(max.x, x + w), System.Math.Max(max.y, y), 0);
					ci.vertexIndex = verts.Count;
					verts.Add(ci.bottomLeft);
					verts.Add(new Vector3(x, y, 0));
					verts.Add(ci.topRight);
					verts.Add(new Vector3(x + w, y - h, 0));
				}
				chars[i] = ci;
				if (ch == '\n')
				{
					lines.Add(new TMP_LineInfo { firstCharacterIndex = first, lastCharacterIndex = i });
					first = i + 1;
					x = 0;
					y -= h;
				}
				else x += w;
			}
			if (first < n) lines.Add(new TMP_LineInfo { firstCharacterIndex = first, lastCharacterIndex = n - 1 });
			info.characterCount = n;
			info.characterInfo = chars;
			info.lineCount = lines.Count;
			info.lineInfo = lines.ToArray();
			info.meshInfo[0].vertices = verts.ToArray();
			m_Bounds = new Bounds((min + max) / 2, max - min);
		}
	}

	public class TextMeshPro : TMP_Text { }
}
